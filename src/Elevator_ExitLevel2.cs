/*
 * An elevator whose ride start removes the camera controller, then waits 3 s, fades out over 1 s
 * and loads Level3.
 */
using UnityEngine;
using System.Collections;

public class Elevator_ExitLevel2 : Elevator 
{
	
	
	public override void StartEvent() {
		Destroy(PlayerCameraController.instance);
		StartCoroutine(FadeAndLoad());
		
	}
	
	private IEnumerator FadeAndLoad() {
		yield return new WaitForSeconds(3f);
		AudioWrapper.PostEvent("E2_FadeOut", gameObject);
		FadeInOut.instance.FadeOut(1f);
		yield return new WaitForSeconds(1f);
		Samus.wakingUp = true;
		LoadingScreen.LoadLevel("Level3");
	}
	
}
