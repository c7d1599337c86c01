/*
 * An elevator whose first completed ride plays a scene of the queen being fed. The scene swaps the
 * audio listeners and the camera, then opens a dialogue whose end returns control to the player.
 * The hasSeenNIS flag, which load also sets, keeps the scene from repeating.
 */
using UnityEngine;
using System.Collections;

public class ElevatorSlugQueen : Elevator 
{
	
	public bool hasSeenNIS = false;
	public Transform camPoint;
	public AudioListener mainListener;
	public AudioListener tempListener;
	
	public override void EndEvent() {
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		if (stuffToDestroy.Length > 0) {
			foreach (GameObject g in stuffToDestroy) {
				Destroy(g);
			}
		}
		stuffToDestroy = new GameObject[0];
		
		// The object joins the save list the first time this runs; SaveManager_Load sets the same
		// flag.
		if (!hasSeenNIS) {
			hasSeenNIS = true;
			SaveManager.AddGameObjectToSaveList(gameObject);
			
			StartCoroutine(ShowSlugEatNIS());
		}
		
		
	}
	
	public override void StartEvent() {
		if (stuffToEnable.Length > 0) {
			foreach (GameObject g in stuffToEnable) {
				g.SetActive(true);
			}
		}
		stuffToEnable = new GameObject[0];
	}
	
	
	/// <summary>
	/// About 9 s pass before the dialogue: 0.5 s before feeding, 7.5 s of watching and 1 s after
	/// the camera returns.
	/// </summary>
	private IEnumerator ShowSlugEatNIS() {
		Samus.state = Samus.State.NIS;
		mainListener.enabled = false;
		tempListener.enabled = true;
		Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
		yield return new WaitForSeconds(0.5f);
		QueenSlugFeeder.instance.Feed("White");
		yield return new WaitForSeconds(7.5f);
		Samus.instance.CameraTriggerExited();
		yield return new WaitForSeconds(1f);
		mainListener.enabled = true;
		tempListener.enabled = false;
		
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Queen Slug"), this, MonologueEnd);
		
		
	}
	
	private void MonologueEnd() {
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	public override void SaveManager_Load()
	{
		hasSeenNIS = true;
		
	}
	
}
