/*
 * Drives a looping car animation whose playback speed is the car speed. The player entering the
 * trigger pauses it, and leaving resumes it at the current speed if canDrive is set.
 * SuperChargeCars raises that speed from 0.5 to 2.
 */
using UnityEngine;

public class OldLadyCars : MonoBehaviour {

	public bool entered;
	public bool superCharged;
	public float speed = 0.5f;
	private float superChargedSpeed = 2f;
	public Animation carsAnim;
	public Animation ladyAnim;
	public bool canDrive = true;
	public bool cheat;
	
	public void SuperChargeCars(){
		superCharged = true;
		speed = superChargedSpeed;
		if (canDrive && carsAnim){
			// The new speed is applied live only when driving is allowed; otherwise it waits for
			// the next ResumeCars.
			carsAnim["loop"].speed = speed;
		}
	}
	
	void Start () {
		carsAnim["loop"].speed = speed;
		if (cheat){
			Debug.LogWarning("Cheat called from oldladycars");
			SuperChargeCars();
		}
	}
	
	void OnTriggerEnter (Collider other) {
		// entered keeps repeated enter or exit events from pausing or resuming twice.
		if (other.tag == "PlayerController" && !entered){
			entered = true;
			PauseCars();
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == "PlayerController" && entered){
			entered = false;
			ResumeCars();
		}
	}
	
	public void PauseCars(){
		AudioWrapper.PostEvent("E2_3_CarsStop", this.gameObject);
		carsAnim["loop"].speed = 0f;
	}
	
	void ResumeCars(){
		if (canDrive){
			AudioWrapper.PostEvent("E2_3_CarsLoop", this.gameObject);
			carsAnim["loop"].speed = speed;
		}
	}
	
	void OnEnable () {
		if (carsAnim.playAutomatically){
			ResumeCars();
		}
	}
	
	public void DestroyCarsOnLoad(){
		carsAnim.Stop();
		Destroy(carsAnim);
	}
}
