/*
 * An elevator whose first completed ride plays a fish scene in place of the usual EndEvent
 * cleanup. The fish leaps and bites the hanging debris, and a dialogue follows whose callback
 * restores control and leaves the debris in its edge idle pose. Later rides use the normal
 * cleanup, and a load restores the end pose.
 */
using UnityEngine;
using System.Collections;

public class Elevator_FishNIS : Elevator 
{
	private bool hasPlayedNIS = false;
	public Animation fish;
	public Animation hangings;
	public Animation floatingDebris;
	public GameObject fly;
	public Transform camPoint;
	public bool cheatNIS = false;
	public GameObject debrisPoint;
	public Transform fishStartPosition;
	
	
	/// <summary>
	/// cheatNIS plays the scene as soon as the object starts and drops the long waits, leaving only
	/// the fixed 0.4 s pause.
	/// </summary>
	public void Start() {
		if (cheatNIS) {
			Debug.LogWarning("Cheat called from elevator to mainframe");
			hasPlayedNIS = true;
			StartCoroutine(PlayFishNIS());
		}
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
	/// Without the cheat, the dialogue opens about 6.4 s in (4.1 + 0.3 + 0.4 + 1.6).
	/// </summary>
	private IEnumerator PlayFishNIS() {
		
		hangings.Play();
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		if (!cheatNIS)
			yield return new WaitForSeconds(4.1f);
		fish.transform.position = fishStartPosition.position;
		fish.Play();
		AudioWrapper.PostEvent("E2_5_FishJumpsOutOfWater", fish.gameObject);
		if (!cheatNIS)
			yield return new WaitForSeconds(0.3f);
		AudioWrapper.PostEvent("E2_5_FishBitesHangingStuff", floatingDebris.gameObject);
		floatingDebris.Play();
		Destroy(fly);
		yield return new WaitForSeconds(0.4f);
		AudioWrapper.PostEvent("E2_5_FishLandsInWater", fish.gameObject);
		if (!cheatNIS)
			yield return new WaitForSeconds(1.6f);
		Samus.instance.CameraTriggerExited();
		
		
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Fish"), this, FishCallback);
		
		
	}
	
	private void FishCallback() {
		StartCoroutine(PlayEnd());
	}
	
	private IEnumerator PlayEnd() {
		AudioWrapper.SetMusicState("E2_Music","Mainframe");
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		// Waits for the bite clip to finish before switching to the looping edge pose.
		while (floatingDebris.isPlaying) {
			yield return null;
		}
		floatingDebris.Play("EdgeIdle");
		debrisPoint.SetActive(true);
	}

	
	public override void SaveManager_Load() 
	{
		hasPlayedNIS = true;
		if (floatingDebris) {
			floatingDebris.Play("EdgeIdle");
		}
		
		if (debrisPoint) {
			debrisPoint.SetActive(true);
		}
		
		
	}
	
}
