/*
 * An elevator whose first completed ride plays a short fish scene, then shows a message and
 * restores control directly, with no dialogue. Later rides use the usual cleanup.
 */
using UnityEngine;
using System.Collections;

public class Elevator_FishNIS2 : Elevator 
{
	private bool hasPlayedNIS = false;
	public Animation fish;
	public Transform camPoint;
	public bool cheatNIS = false;
	
	public Transform fishStartPosition;
	
	
	private void Start() {
		if (cheatNIS) {
			Debug.LogWarning("Cheat called from elevator to Level2");
			hasPlayedNIS = true;
			StartCoroutine(PlayFishNIS());
		}
	}
	
	/// <summary>
	/// This replaces the base hook, so stuffToEnable is not processed; it only sets the facing
	/// flag.
	/// </summary>
	public override void StartEvent() {
		Samus.facingLeft = true;
	}
	
	public override void EndEvent() {
		
		
		if (!hasPlayedNIS) {
			SaveManager.AddGameObjectToSaveList(gameObject);
			hasPlayedNIS = true;
			StartCoroutine(PlayFishNIS());
		} else {
			
			Samus.instance.transferToNIS = false;
			Samus.state = Samus.State.Idle;
			if (stuffToDestroy.Length > 0) {
				foreach (GameObject g in stuffToDestroy) {
					Destroy(g);
				}
			}
			stuffToDestroy = new GameObject[0];
		}
	}
	
	/// <summary>
	/// The full scene takes 4.7 s (2 + 0.7 + 2). With cheatNIS, only the 0.7 s between the jump and
	/// the landing remains.
	/// </summary>
	private IEnumerator PlayFishNIS() {
		
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		if (!cheatNIS)
			yield return new WaitForSeconds(2f);
		fish.transform.position = fishStartPosition.position;
		fish.Play();
		AudioWrapper.PostEvent("E2_5_FishJumpsOutOfWater", fish.gameObject);
		yield return new WaitForSeconds(0.7f);
		AudioWrapper.PostEvent("E2_5_FishLandsInWater", fish.gameObject);
		if (!cheatNIS)
			yield return new WaitForSeconds(2f);
		Samus.instance.CameraTriggerExited();
		OnScreenMessages.ShowText(Strings.seenFish2);
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	public override void SaveManager_Load() {
		hasPlayedNIS = true;
	}
	
}
