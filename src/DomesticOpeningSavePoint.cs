/*
 * On load, replays the box animation and destroys every object in stuffToDelete.
 */
using UnityEngine;

public class DomesticOpeningSavePoint : SavableObject 
{
	public Animation box;
	
	public GameObject[] stuffToDelete;
	
	public override void SaveManager_Load () 
	{
		box.Play();
		foreach(GameObject stf in stuffToDelete)
			Destroy(stf);
	}

}
