/*
 * When an object tagged PlayerController enters, activates one set of objects at once and
 * deactivates another set two seconds later. Each entry starts its own delayed deactivation.
 */
using UnityEngine;
using System.Collections;

public class ActivationDeactivationTrigger : MonoBehaviour {
	
	public GameObject[] stuffToActivate;
	public GameObject[] stuffToDeactivate;
	

	void OnTriggerEnter(Collider other) {
		if(other.tag == "PlayerController"){
			foreach(GameObject g in stuffToActivate){
				g.SetActive(true);
			}
			
			StartCoroutine(ActivateOnDelay());
		}
	}
	
	private IEnumerator ActivateOnDelay(){
	
		yield return new WaitForSeconds(2);
		foreach(GameObject g in stuffToDeactivate){
			g.SetActive(false);
		}
	
	}
	
	
	
}
