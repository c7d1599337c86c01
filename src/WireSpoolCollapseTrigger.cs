/*
 * Arms the spool's collapse the first time the player enters, enables extra colliders and removes
 * itself; on load, both objects are simply removed.
 */
using UnityEngine;

public class WireSpoolCollapseTrigger : SavableObject {

	public WireSpool spool;
	public GameObject colliders;
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "PlayerController") {
			SaveManager.AddGameObjectToSaveList(gameObject);
			spool.shouldCollapse = true;
			colliders.SetActive(true);
			Destroy(gameObject);
		}
	}
	
	public override void SaveManager_Load () {
		Destroy(colliders);
		Destroy(gameObject);
	}
	
}
