/*
 * Loads every armsConfig row into a dictionary keyed by id for lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class armsConfigManager {

	public Dictionary<int,armsConfig> dict = new Dictionary<int,armsConfig>();

	public void LoadData()
	{
		List<armsConfig> vs = LFramework.ConfigLoadManager.Load<armsConfig>();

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

	public armsConfig GetData(int id)
    {
        if(dict.ContainsKey(id)){
            return dict[id];
        }
        // An unknown id gives null rather than throwing.
        return null;
    }
}
