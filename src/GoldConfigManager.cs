/*
 * Loads every GoldConfig row into a dictionary keyed by id for lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoldConfigManager {

	public Dictionary<int,GoldConfig> dict = new Dictionary<int,GoldConfig>();

	public void LoadData()
	{
		List<GoldConfig> vs = LFramework.ConfigLoadManager.Load<GoldConfig>();

		for(int i = 0 ;i<vs.Count;i++)
		{
			// Add throws on a repeated id, so duplicates or a second LoadData call fail.
			dict.Add( vs[i].id,vs[i]);
		}
	}

	public bool JudgeHasData(int id)
	{
		return dict.ContainsKey(id);
	}

	public GoldConfig GetData(int id)
    {
        if(dict.ContainsKey(id)){
            return dict[id];
        }
        // An unknown id gives null rather than throwing.
        return null;
    }
}
