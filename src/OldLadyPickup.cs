/*
 * Runs the scene where Samus walks up, pulls the lady free, carries her along x to walkToPoint and
 * places her at placementPoint before calling speaker.Win. Used starts the walk, and PlayerArived
 * is named as the callback that does the carrying. The lady's bone x is saved so SaveManager_Load
 * can place her without replaying the scene. Three clips are added to Samus's animation for this
 * scene and removed at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OldLadyPickup : SavableObject {

	public AnimationClip pullLadyAnim;
	public AnimationClip walkWithOldLady;
	public AnimationClip scanOldLady;
	public Transform oldLady;
	public Transform playerHand;
	public Animation[] anims;
	public Transform walkToPoint;
	public Transform oldLadyBone;
	public GameObject activationCam;
	public Transform placementPoint;
	public CarsTestSpeaker speaker;
	
	void WiFi(){
		OnScreenMessages.ShowText(Strings.iCantInterface);
	}
	
	void Used(){
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.3f, false, this, "PlayerArived", null, null, false));
	}
	
	IEnumerator PlayerArived(){
		// Destroying the lady's own animations keeps them from moving her while she is parented to
		// the hand.
		foreach (Animation a in anims){
			Destroy(a);
		}
		oldLady.gameObject.layer = 8;
		Samus.instance.anim.AddClip(pullLadyAnim, "pullLadyAnim");
		Samus.instance.anim.AddClip(walkWithOldLady, "walkWithOldLady");
		Samus.instance.anim.AddClip(scanOldLady, "scanOldLady");
		Samus.instance.anim.Play("pullLadyAnim");
		AudioWrapper.PostEvent("E2_3_LadyPickup", this.gameObject);
		// She is attached to the hand at the clip's midpoint, normalizedTime 0.5, and the clip is
		// then allowed to finish.
		while (Samus.instance.anim["pullLadyAnim"].normalizedTime<0.5f){
			yield return null;
		}
		oldLady.parent = playerHand;
		while (Samus.instance.anim.IsPlaying("pullLadyAnim")){
			yield return null;
		}
		Samus.instance.anim.CrossFade("walkWithOldLady");
		// Only x is walked, at 3 units per second, from a separate p; MoveTowards reaches
		// walkToPoint's x exactly, which ends the loop.
		float p = Samus.instance.transform.position.x;
		while (Samus.instance.transform.position.x!=walkToPoint.position.x){
			p = Mathf.MoveTowards(p, walkToPoint.position.x, Time.deltaTime*3);
			Samus.instance.transform.position = new Vector3(p, Samus.instance.transform.position.y, Samus.instance.transform.position.z);
			yield return null;
		}
		Samus.instance.anim.CrossFade("scanOldLady");
		// The bone's x as text is the save argument, which SaveManager_Load parses back with
		// float.Parse.
		SaveManager.AddGameObjectToSaveList(this.gameObject, oldLadyBone.position.x.ToString());
		yield return new WaitForSeconds(1.5f);
		activationCam.SetActive(true);
		activationCam.SendMessage("ManualTriggerEnter");
		yield return new WaitForSeconds(1f);
		oldLady.parent = placementPoint;
		oldLady.localPosition = new Vector3(0f, 0f, 0f);
		oldLady.localEulerAngles = new Vector3(0f, 0f, 0f);
		speaker.Win();
		Samus.instance.anim.CrossFade("Idle");
		Samus.instance.anim.RemoveClip("pullLadyAnim");
		Samus.instance.anim.RemoveClip("walkWithOldLady");
		Samus.instance.anim.RemoveClip("scanOldLady");
		Destroy(gameObject);
	}

	override public void SaveManager_Load(string arg){
		oldLady.parent = placementPoint;
		oldLady.localPosition = new Vector3(0f, 0f, 0f);
		oldLady.localEulerAngles = new Vector3(0f, 0f, 0f);
		oldLadyBone.position = new Vector3(float.Parse(arg), oldLadyBone.position.y, oldLadyBone.position.z);
		Destroy(gameObject);
	}
	
	void Talk(){
		OnScreenMessages.ShowText(Strings.iCant);
	}


}
