/*
 * Saves once on first entry and removes itself; on load it destroys itself and each object in
 * stuffToDestroy.
 */
using UnityEngine;

public class SaveTrigger : SavableObject {
	public GameObject[] stuffToDestroy;
	
	void TriggerEntered () {
		SaveManager.AddGameObjectToSaveList(gameObject);
		SaveManager.Save();
		Destroy(gameObject);
	}

	public override void SaveManager_Load(){
		foreach(GameObject g in stuffToDestroy){
			Destroy(g);
		}
		Destroy(gameObject);
	}
}
