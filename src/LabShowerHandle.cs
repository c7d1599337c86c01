/*
 * Runs the shower: Used walks the player to walkToPoint and hands off to
 * PlayerArivedAtInteractiveObject, which pulls the handle and runs green water if
 * LabDetergentSlot.fishGutsLoaded is set, or blue water otherwise. The first green shower sets
 * coveredInFishGuts, destroys the level-2 water blocker, activates the confidence-statement
 * trigger and saves. SaveManager_Load and the cheat flag apply the same changes.
 */
using UnityEngine;
using System.Collections;

public class LabShowerHandle : SavableObject {
	public bool cheat;
	public static bool coveredInFishGuts;
	public Transform walkToPoint;
	public AnimationClip pullClip;
	
	public Animation handle;
	public ParticleSystem blueWater;
	public ParticleSystem[] blueWaterBounce;
	public ParticleSystem greenWater;
	public ParticleSystem[] greenWaterBounce;
	public GameObject lvl2WaterBlocker;
	public GameObject lvl2ConfidenceStatementTrigger;
	
	/// <summary>
	/// The cheat applies the end state of a green shower, without saving.
	/// </summary>
	void Start(){
		if(cheat){
			Debug.LogWarning("Cheat called from shower");
			coveredInFishGuts = true;
			lvl2ConfidenceStatementTrigger.SetActive(true);
			Destroy(lvl2WaterBlocker);
			}
		}
	
	void Used(){
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(walkToPoint.position, -0.01f, false, this, "PlayerArivedAtInteractiveObject", null, null, true));
		}
	
	/// <summary>
	/// Moves the player at 3 units per second until exactly on walkToPoint, splashing each frame,
	/// then snaps x, zeroes z and starts the pull clip.
	/// </summary>
	IEnumerator WalkToPoint(){
		if(walkToPoint.position.x > Samus.instance.myTransform.position.x)
			Samus.instance.SetOrientationToRight();
		else
			Samus.instance.SetOrientationToLeft();
		
		yield return null;
		Samus.instance.anim.CrossFade("Walk");
		
		StartCoroutine(Samus.instance.HolsterWeaponNIS());
		
		Transform trans = Samus.instance.myTransform;
		while(trans.position != walkToPoint.position){
			trans.position = Vector3.MoveTowards(trans.position, walkToPoint.position, Time.deltaTime*3);
			Samus.instance.PlayWaterSplashes();
			yield return null;
			}
		Samus.instance.SetOrientationToRight();
		Samus.instance.myTransform.position = new Vector3(walkToPoint.position.x, Samus.instance.myTransform.position.y, 0);
		Samus.instance.anim.AddClip(pullClip, "PullClip");
		Samus.instance.anim.CrossFade("PullClip");
		}
	
	public IEnumerator PlayerArivedAtInteractiveObject () {
		Samus.instance.SetOrientationToRight();
		// Runs alongside the rest of this coroutine, sliding the player exactly onto walkToPoint
		// at 3 units per second.
		StartCoroutine(LockToPosition());
		AudioWrapper.PostEvent("E2_4_ShowerStart", Samus.instance.gameObject);
		Samus.instance.anim.AddClip(pullClip, "PullClip");
		Samus.instance.anim.Play("PullClip");
		// 1.2 seconds pass before the handle pulls, 0.4 more before the water starts, then 2.4
		// seconds of water before the release.
		yield return new WaitForSeconds(1.2f);
		
		handle.Play("Pull");
		yield return new WaitForSeconds(0.4f);
		
		if(LabDetergentSlot.fishGutsLoaded){
			greenWater.emissionRate = 1000;
			foreach(ParticleSystem p in greenWaterBounce)
				p.emissionRate = 500;
			}
		else{
			blueWater.emissionRate = 1000;
			foreach(ParticleSystem p in blueWaterBounce)
				p.emissionRate = 500;
			}
		
		yield return new WaitForSeconds(2.4f);

		handle.Play("Release");
		while(handle.IsPlaying("Release")){
			yield return null;
			}
		AudioWrapper.PostEvent("E2_4_ShowerStop", Samus.instance.gameObject);
		// The flag is read again here, so the water that started is the water that stops.
		if(LabDetergentSlot.fishGutsLoaded){
			greenWater.emissionRate = 0;
			foreach(ParticleSystem p in greenWaterBounce)
				p.emissionRate = 0;
			}
		else{
			blueWater.emissionRate = 0;
			foreach(ParticleSystem p in blueWaterBounce)
				p.emissionRate = 0;
			}
		
		// Idle and control return only once the player's pull clip has ended.
		while(Samus.instance.anim.IsPlaying("PullClip")){
			yield return null;
			}
		Samus.instance.anim.Play("Idle");
		Samus.state = Samus.State.Idle;
		
		
		if(LabDetergentSlot.fishGutsLoaded){
			// Only the first green shower saves and removes the blocker; later ones just show the
			// message.
			if(!coveredInFishGuts){
				SaveManager.AddGameObjectToSaveList(gameObject);
				if(lvl2WaterBlocker)
					Destroy(lvl2WaterBlocker);
				if(lvl2ConfidenceStatementTrigger){
					lvl2ConfidenceStatementTrigger.SetActive(true);
					}
				SaveManager.Save();
				}
			coveredInFishGuts = true;
			OnScreenMessages.ShowText(Strings.smellLikeFish);
			}
		
		else
			OnScreenMessages.ShowText(Strings.itsJustWater);
		}

	IEnumerator LockToPosition(){
		Transform trans = Samus.instance.myTransform;
		while(trans.position != walkToPoint.position){
			trans.position = Vector3.MoveTowards(trans.position, walkToPoint.position, Time.deltaTime*3);
			yield return null;
			}
		}
	
	/// <summary>
	/// Applies the first green shower's changes without the animation; the null checks allow for
	/// objects already gone.
	/// </summary>
	public override void SaveManager_Load () {
		if(lvl2ConfidenceStatementTrigger)
			lvl2ConfidenceStatementTrigger.SetActive(true);
		coveredInFishGuts = true;
		if(lvl2WaterBlocker)
			Destroy(lvl2WaterBlocker);
		}
	}
