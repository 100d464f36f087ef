/*
 * Loads every StringConfig row into a dictionary keyed by id for lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringConfigManager {

	public Dictionary<int,StringConfig> dict = new Dictionary<int,StringConfig>();

	public void LoadData()
	{
		List<StringConfig> vs = LFramework.ConfigLoadManager.Load<StringConfig>();

		for(int i = 0 ;i<vs.Count;i++)
		{
			// Add throws on a repeated id, so duplicate rows or calling LoadData twice fail.
			dict.Add( vs[i].id,vs[i]);
		}
	}

	public bool JudgeHasData(int id)
	{
		return dict.ContainsKey(id);
	}

	public StringConfig GetData(int id)
    {
        if(dict.ContainsKey(id)){
            return dict[id];
        }
        // An unknown id gives null rather than throwing.
        return null;
    }
}
