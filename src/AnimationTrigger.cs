/*
 * Plays enter or exit animations and sends messages to targets when an object tagged
 * PlayerController enters or leaves, optionally destroying itself after the first entry.
 */
using UnityEngine;

public class AnimationTrigger : MonoBehaviour {
	
	public Animation[] targets;
	public GameObject[] goTargets;
	public string enterAnim;
	public string exitAnim;
	public string enterGOString;
	public string exitGOString;
	private bool entered;
	public bool destroyAfterEnter;
	public bool toggle;
	public bool toggleState;
	public GameObject[] stuffToEnableOnTrigger;
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "PlayerController" && entered == false){
			entered = true;
			// In toggle mode, with toggleState starting false: the first entry plays the enter
			// animation, the exit after it does nothing, the second entry only clears toggleState,
			// and the exit after that plays the exit animation.
			if(!toggle || !toggleState){
				toggleState = true;
				
				foreach(Animation a in targets){
					a.Play(enterAnim);
				}
				
				foreach(GameObject g in goTargets){
					if(enterGOString != string.Empty){
						
						g.SendMessage(enterGOString);
						
					}
					
				}
				
				// Destroy takes effect at the end of the frame, so the objects below are still
				// enabled on this entry.
				if(destroyAfterEnter){
					Destroy(gameObject);
				}
			}
			else if(toggle && toggleState){
				toggleState = false;
			}
			
			if(stuffToEnableOnTrigger.Length > 0){
				foreach(GameObject g in stuffToEnableOnTrigger){
					g.SetActive(true);
				}
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		// The entered flag pairs each exit with one entry. Triggers that destroy themselves never
		// run the exit path.
		if(other.tag == "PlayerController" && entered == true && destroyAfterEnter == false){
			entered = false;
			if(!toggle || !toggleState){
				toggleState = false;
				foreach(Animation a in targets){
					a.Play(exitAnim);
				}
				
				foreach(GameObject g in goTargets){
					
					if(exitGOString != string.Empty){
						g.SendMessage(exitGOString);
					}
					
				}
			}
		}
	}
	
}
