/*
 * Ends the droid-escape sequence once the hacking droid is hit. BlasterHit plays the escape clip
 * and hands the end-of-sequence work to MainframeTerminal, then returns control to the player and
 * destroys the blocker, the conversation object and itself. ScanedDroid is hooked to the droid's
 * DataPoint in Awake and sets the flag that decides the achievement. ReloadEnd applies the same
 * end state without any animation.
 */
using UnityEngine;
using System.Collections;

public class HackingDroidShotTrigger : MonoBehaviour
{
	public Animation droid;
	public GameObject oilTrail;
	public GameObject jumpBlocker;
	public GameObject conversationObject;
	public DataPoint droidDP;

	private bool _scannedDroid;

	private void Awake ()
	{
		droidDP.OnLookDelegate += ScanedDroid;
	}

	private void ScanedDroid ()
	{
		_scannedDroid = true;
	}

	private IEnumerator BlasterHit ()
	{
		if (!_scannedDroid)
		{
			Achievements.GrantAchivement("AskQuestionsLater");
		}
		MainframeTerminal.instance.DroidShot();
		AudioWrapper.PostEvent("E2_5_DroidShotAndEscapes", gameObject);
		Samus.instance.transferToNIS = true;
		droid.Play("Mainframe_ShotAndEscape");
		collider.enabled = false;
		Samus.instance.canJump = true;
		oilTrail.SetActive(true);
		// Polls each frame until the escape clip stops, so the droid is destroyed only after its
		// escape has played.
		while (droid.IsPlaying("Mainframe_ShotAndEscape"))
		{
			yield return null;
		}
		Destroy(droid.gameObject);
		MainframeTerminal.instance.SequenceIsOver();
		Destroy(conversationObject);
		yield return new WaitForSeconds(1.0f);
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		Destroy(jumpBlocker);
		Destroy(gameObject);
	}
	
	public void ReloadEnd ()
	{
		Destroy(jumpBlocker);
		Destroy(conversationObject);
		oilTrail.SetActive(true);
		Destroy(droid.gameObject);
		Destroy(gameObject);
	}

	private void MonologueEnd ()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		Destroy(jumpBlocker);
		Destroy(gameObject);
	}
}
