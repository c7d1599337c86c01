/*
 * Plays the escape scene once on TriggerEntered. It fades the area in, locks the player and moves
 * the camera, then swaps the half ladder for the raised one. After the "Chase" dialogue the droid
 * climbs away and control returns. The object then registers for saving, and SaveManager_Load
 * jumps straight to the end state on load.
 */
using UnityEngine;
using System.Collections;


public class NIS_MaintenenceEscape : SavableObject {
	
	public Animation droidAnim;
	
	public GameObject halfLadderObject,fullLadderObject;
	
	public Animation ladderAnim;
	
	public Transform camPoint;
	
	bool seenDialogue;
	
	public AreaFader fader;
	
	void Start () {
		// Only logs a warning when this starts within 2 seconds of level load.
		if (Time.timeSinceLevelLoad < 2f) Debug.LogWarning("Droid escape NIS was enabled on level load");
	}
	
	void TriggerEntered () {
		StartCoroutine(PlaySequence());
	}
	
	IEnumerator PlaySequence () {
		
		fader.SendMessage("FadeIn");
		
		Samus.instance.transferToNIS = true;
				
		droidAnim.Play();
		Samus.instance.CameraTriggerEntered(camPoint.position,true,true,false);
		
		yield return new WaitForSeconds(0.5f);
		// Raises the ladder 0.5 s in, while the droid's first animation is still playing.
		SetLadder();
		
		while (droidAnim.isPlaying) yield return null;
		droidAnim.Play("Loop");
		
		// dialogue
		yield return new WaitForSeconds(0.5f);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Chase"),this);
		while (!seenDialogue) yield return null;
		
		// zoom away
		AudioWrapper.PostEvent("E2_3_EscapeDroidClimbLadder",droidAnim.gameObject);
		droidAnim.Play("End");
		yield return new WaitForSeconds(2f);
		Samus.instance.CameraTriggerExited();
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		
		SaveManager.AddGameObjectToSaveList(gameObject);
	}
	
	void SetLadder () {
		AudioWrapper.PostEvent("E2_3_EscapeRaiseLadder",ladderAnim.gameObject);
		ladderAnim.Play("MaintenenceLadderFullRaise");
		Destroy(halfLadderObject);
		fullLadderObject.SetActive(true);
	}
	
	void DialogueEnd () {
		seenDialogue = true;
	}
	
	/// <summary>
	/// Recreates the finished state without the scene: the ladder is raised, the droid is removed
	/// and this object is destroyed.
	/// </summary>
	public override void SaveManager_Load () {
		ladderAnim.gameObject.SetActive(true);
		ladderAnim.Play("MaintenenceLadderFullRaise");
		Destroy(halfLadderObject);
		Destroy(droidAnim.gameObject);
		fullLadderObject.SetActive(true);
		Destroy(gameObject);
	}
}
