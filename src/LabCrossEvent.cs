/*
 * When the player enters the trigger, fades a droid's camouflage from hidden to visible, plays the
 * droid and cross animations, then destroys both objects. Awake starts the camo at 1; once saved,
 * SaveManager_Load destroys both objects at once.
 */
using UnityEngine;
using System.Collections;

public class LabCrossEvent : SavableObject {

	public Renderer droidRen;
	public Animation droidAnim;
	public Animation crossAnim;

	private Material droidMat;
	public GameObject camoCam;
	
	
	void Awake(){
		droidMat = droidRen.material;
		droidMat.SetFloat("_CamoAmount",1);
		}

	void OnTriggerEnter(Collider other){
		if(other.tag == "PlayerController"){
			// Removing the trigger collider keeps a second entry from starting the event again.
			Destroy(collider);
			StartCoroutine(PlayEvent());
			}
		}

	IEnumerator PlayEvent(){
		camoCam.SetActive(true);
		SaveManager.AddGameObjectToSaveList(gameObject);
		if(Samus.instance.transform.position.x > transform.position.x)
			yield return new WaitForSeconds(0.5f);
		float amount = 1;
		
		AudioWrapper.PostEvent("E2_5_DroidJumpsOffCross", droidAnim.gameObject);
		
		while(amount != 0){
			// amount drops by twice deltaTime per frame, so the fade takes about half a second,
			// and MoveTowards lands exactly on 0, ending the loop.
			amount = Mathf.MoveTowards(amount, 0, Time.deltaTime*2);
			droidMat.SetFloat("_CamoAmount", amount);
			yield return null;
			}
		yield return new WaitForSeconds(0.2f);
		crossAnim.Play();
		droidAnim.Play();
		yield return new WaitForSeconds(1);
		if(Samus.state != Samus.State.Hiding)
			camoCam.SetActive(false);
		Destroy (droidAnim.gameObject);
		Destroy (gameObject);
		}
	
	public override void SaveManager_Load () {
		Destroy (droidAnim.gameObject);
		Destroy (gameObject);
		}
	
	}
