/*
 * When a collider tagged PlayerController enters, destroys the listed objects and activates the
 * others, skipping null entries, then destroys its own object so it fires only once.
 */
using UnityEngine;

public class DestroyObjectsOnTrigger : MonoBehaviour {

	public GameObject[] objects;
	public GameObject[] objectsToActivate;

	void OnTriggerEnter(Collider other) {
		if(other.tag == "PlayerController"){
			foreach(GameObject go in objects){
				if(go)
					Destroy(go);
			}
			foreach(GameObject goAct in objectsToActivate){
				if(goAct)
					goAct.SetActive(true);
			}
			Destroy(gameObject);
		}
	}
}
