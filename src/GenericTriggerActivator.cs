/*
 * Activates every target GameObject when the player enters or leaves this trigger, and can post an
 * audio event on the first target at entry.
 */
using UnityEngine;

public class GenericTriggerActivator : MonoBehaviour {
	public GameObject[] targets;
	public string WwiseEventName;

	public bool destroyAfterUse = true;
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "PlayerController") {
			foreach (GameObject target in targets) {
				target.SetActive(true);
			}
			// An empty event name skips the audio. Because the event is tied to targets[0], at
			// least one target is needed when a name is set.
			if (WwiseEventName != string.Empty)
			{
				AudioWrapper.PostEvent(WwiseEventName, targets[0]);
			}
			if (destroyAfterUse) {
				// Only this component is destroyed, so the exit handler no longer runs after a
				// used entry.
				Destroy(this);
			}
		} 
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "PlayerController") {
			foreach (GameObject target in targets) {
				target.SetActive(true);
			}
			if (destroyAfterUse) {
				Destroy(this);
			}
		}
	}
}
