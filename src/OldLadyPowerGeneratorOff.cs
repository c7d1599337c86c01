/*
 * Calls powerUp.PowerUp when Samus uses this object. She walks over, turns forward and holds the
 * pick-up pose while PowerUp(false) runs and otherDP is shown. She then finishes the clip and
 * turns back, and the game saves before the object is removed. On load, PowerUp(true) and otherDP
 * are applied directly.
 */
using UnityEngine;
using System.Collections;

public class OldLadyPowerGeneratorOff : SavableObject {
	
	public CivicPowerUp powerUp;
	public GameObject otherDP;
	
	void Used(){
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, 0.05f, true, this, "ArivedAtPowerGen", null, null, false));
	}
	
	void Talk(){
		OnScreenMessages.ShowText(Strings.iCant);
	}
	
	void WiFi(){
		OnScreenMessages.ShowText(Strings.iCantInterface);
	}
	
	public IEnumerator ArivedAtPowerGen(){
		Samus.instance.anim["PickUp"].speed = 1f;
		string animName = "TurnCW90";
		if (!Samus.facingLeft){
			animName = "TurnCCW90";
		}
		Samus.instance.anim.Play(animName);
		while (Samus.instance.anim.IsPlaying(animName)){
			yield return null;
		}
		Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
		Samus.instance.anim.Play("PickUp");
		while (Samus.instance.anim["PickUp"].normalizedTime<0.45f){
			yield return null;
		}
		// Pick-up pauses at 45% for one second in total, split by the power-up step. It then
		// resumes at speed 1, and the turn waits for the clip to end.
		Samus.instance.anim["PickUp"].speed = 0f;
		yield return new WaitForSeconds(0.5f);
		powerUp.PowerUp(false);
		otherDP.SetActive(true);
		SaveManager.AddGameObjectToSaveList(this.gameObject);
		yield return new WaitForSeconds(0.5f);
		Samus.instance.anim["PickUp"].speed = 1f;
		while (Samus.instance.anim.IsPlaying("PickUp")){
			yield return null;
		}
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
		// The save follows the registration above so this use is recorded, and destroying the
		// object afterwards keeps it from being used twice.
		SaveManager.Save();
		Destroy(gameObject);
	}
	
	override public void SaveManager_Load(){
		powerUp.PowerUp(true);
		otherDP.SetActive(true);
		Destroy(gameObject);
	}
	
	void CallBackFromMonologue(){
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
}
