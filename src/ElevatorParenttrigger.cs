/*
 * Parents any collider tagged PlayerController to trans while it is inside this trigger, so it
 * moves along, and unparents it on exit.
 */
using UnityEngine;

public class ElevatorParentTrigger : MonoBehaviour {
	public Transform trans;
	void OnTriggerEnter (Collider other) {
		if(other.tag == "PlayerController"){
			other.transform.parent = trans;
		}	
	}
	void OnTriggerExit (Collider other) {
		if(other.tag == "PlayerController"){
			other.transform.parent = null;
		}	
	}
}
