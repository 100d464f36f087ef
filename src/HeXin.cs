/*
 * Shows one object of objs by index and hides the rest, starting with index 0 on Awake.
 */
using UnityEngine;

public class HeXin : MonoBehaviour 
{
    public GameObject[] objs;
	// Use this for initialization
	void Awake () 
    {
        SetHeXin(0);
	}
	
	public void SetHeXin(int p_index){
        for (int i = 0; i < objs.Length; i++)
        {
            // An index outside the array hides every object.
            objs[i].SetActive(i == p_index);
        }
    }
}
