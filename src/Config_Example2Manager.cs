/*
 * Loads all Config_Example2 rows into a dictionary keyed by id, then answers lookups by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class Config_Example2Manager {

	public Dictionary<int,Config_Example2> dict = new Dictionary<int,Config_Example2>();

	public void LoadData()
	{
		List<Config_Example2> vs = LFramework.ConfigLoadManager.Load<Config_Example2>();

		for(int i = 0 ;i<vs.Count;i++)
		{
			// Dictionary.Add throws on a repeated id, so a duplicate row or a second LoadData call
			// fails.
			dict.Add( vs[i].id,vs[i]);
		}
	}

	public bool JudgeHasData(int id)
	{
		return dict.ContainsKey(id);
	}

	public Config_Example2 GetData(int id)
    {
        if(dict.ContainsKey(id)){
            return dict[id];
        }
        return null;
    }
}
