/*
 * Loads every PlayerConfig row into a dictionary keyed by id for lookup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerConfigManager {

	public Dictionary<int,PlayerConfig> dict = new Dictionary<int,PlayerConfig>();

	public void LoadData()
	{
		List<PlayerConfig> vs = LFramework.ConfigLoadManager.Load<PlayerConfig>();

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

	public PlayerConfig GetData(int id)
    {
        if(dict.ContainsKey(id)){
            return dict[id];
        }
        // An unknown id gives null rather than throwing.
        return null;
    }
}
