/*
 * Shows the target objects while an object tagged PlayerController is inside the trigger and hides
 * them again when it leaves.
 */
using UnityEngine;

public class ActivationTrigger : MonoBehaviour {
	
	public GameObject[] targets;
	

	void OnTriggerEnter(Collider other) {
		if(other.tag == "PlayerController"){
			foreach(GameObject g in targets){
				g.SetActive(true);
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag == "PlayerController"){
			foreach(GameObject g in targets){
				g.SetActive(false);
			}
		}
	}
	
	
}
