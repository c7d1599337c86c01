/*
 * Plays Samus's interaction with the generator: she turns to face forward, holds the pick-up pose
 * part way and the matching item is removed. The camera is framed, the cars are supercharged and
 * the material and lights brighten before she turns back. Once saved, a load applies the same
 * powered state one frame later and removes the generator.
 */
using UnityEngine;
using System.Collections;

public class OldLadyPowerGenerator : InteractiveObject {
	
	public OldLadyCars cars;
	public Material mat;
	public Light[] lights;
	public Transform camPoint;
	public bool cheat;
	
	public void Start () {
		mat.SetFloat("_multiplier", 0.2f);
		if (cheat){
			Debug.LogWarning("Cheat called from " + gameObject.name);
			cars.SuperChargeCars();
		}
	}
	
	public override IEnumerator Interact(){
		Samus.instance.anim["PickUp"].speed = 1f;
		string animName = "TurnCW90";
		// The first turn is clockwise when facing left and counterclockwise otherwise. The turn
		// back uses the opposite direction, and the final yaw of -90 or 90 matches the facing.
		if (!Samus.facingLeft){
			animName = "TurnCCW90";
		}
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
		Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
		Samus.instance.anim.Play("PickUp");
		// Pick-up is held at 45% of its clip with speed 0; the next interaction starts by setting
		// it back to 1.
		while (Samus.instance.anim["PickUp"].normalizedTime<0.45f){
			yield return null;
		}
		Samus.instance.anim["PickUp"].speed = 0f;
		SaveManager.AddGameObjectToSaveList(gameObject);
		yield return new WaitForSeconds(0.5f);
		Inventory.Remove(matchingUID);
		AudioWrapper.PostEvent("E2_3_PowerUpUltra", this.gameObject);
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		yield return new WaitForSeconds(1f);
		cars.SuperChargeCars();
		mat.SetFloat("_Modulator", 1f);
		foreach (Light l in lights){
			l.intensity = 3f;
		}
		yield return new WaitForSeconds(2f);
		Samus.instance.CameraTriggerExited();
		animName = "TurnCW90";
		if (Samus.facingLeft){
			animName = "TurnCCW90";
		}
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
		if (Samus.facingLeft){
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, -90f, 0f);
		} else {
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 90f, 0f);
		}
		Samus.instance.anim.Play("Idle");
	}
	
	override public void SaveManager_Load(){
			gameObject.SetActive(true);
			StartCoroutine(LoadCoroutine());

	}
	
	// Don't call superCharge before everything is awake
	IEnumerator LoadCoroutine(){
		yield return null;
		cars.SuperChargeCars();
		mat.SetFloat("_Modulator", 1f);
		foreach (Light l in lights){
			l.intensity = 3f;
		}
		Destroy(gameObject);
	}
}
