/*
 * Loads all Config_Example rows into a dictionary keyed by id, then answers lookups by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class Config_ExampleManager {

	public Dictionary<int,Config_Example> dict = new Dictionary<int,Config_Example>();

	public void LoadData()
	{
		List<Config_Example> vs = LFramework.ConfigLoadManager.Load<Config_Example>();

		for(int i = 0 ;i<vs.Count;i++)
		{
			// A repeated id makes Add throw, so LoadData must run once on an empty dict.
			dict.Add( vs[i].id,vs[i]);
		}
	}

	public bool JudgeHasData(int id)
	{
		return dict.ContainsKey(id);
	}

	public Config_Example GetData(int id)
    {
        if(dict.ContainsKey(id)){
            return dict[id];
        }
        return null;
    }
}
