/*
 * Runs the lobby conversation the first time Used is called. Its callback destroys the listed
 * objects, opens the door sound, releases the camera, and after half a second returns the player
 * to Idle outside NIS mode.
 */
using UnityEngine;
using System.Collections;

public class LobyScreen : MonoBehaviour {
	
	public GameObject[] stuffToDestroy;
	
	private bool talkedTo = false;
	
	private void Used() {
		if (!talkedTo) {
			talkedTo = true;
			Samus.instance.transferToNIS = true;
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Lobby"), this, Convo1Callback);
		}
	}
	
	private void Convo1Callback() {
		StartCoroutine(Derp());
	}
	
	private IEnumerator Derp() {
		
		foreach (GameObject g in stuffToDestroy) {
			Destroy(g);	
		}
		
		AudioWrapper.PostEvent("E3_DeconDoorOpen", this.gameObject);
		PlayerCameraController.instance.SetSpeed(3f);
		Samus.instance.CameraTriggerExited();
		yield return new WaitForSeconds(0.5f);
		PlayerCameraController.instance.RemoveManualSpeed();
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
	}
}
