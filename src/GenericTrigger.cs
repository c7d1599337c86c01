/*
 * Passes the player's entry into and exit from this trigger to each target as TriggerEntered and
 * TriggerExited messages.
 */
using UnityEngine;

public class GenericTrigger : MonoBehaviour {
	public GameObject[] targets;
	public bool destroyAfterUse;

	void OnTriggerEnter (Collider other) {
		if (other.tag == "PlayerController") {
			foreach (GameObject target in targets) {
				target.SendMessage("TriggerEntered");
			}
			if (destroyAfterUse) {
				// Destroys only this component, not its GameObject, so the collider stays but no
				// more messages are sent.
				Destroy(this);
			}
		} 
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "PlayerController") {
			foreach (GameObject target in targets) {
				// Targets do not need to handle exit messages, while entry messages require a
				// receiver.
				target.SendMessage("TriggerExited", SendMessageOptions.DontRequireReceiver);
			}
			if (destroyAfterUse) {
				Destroy(this);
			}
		}
	}
}
