/*
 * Plays the player's hand-scanner use: turn to face the scanner, reach out with the PickUp clip
 * held at 45 %, destroy every object in stuffToDestroy, then finish the clip and turn to face
 * left.
 */
using UnityEngine;
using System.Collections;

public class DomesticHandScanner : InteractiveObject {
	// Stuff to destroy on success
	public GameObject[] stuffToDestroy;

	public override IEnumerator Interact () 
	{
		// Use it
		Samus.instance.anim["PickUp"].speed = 1;
		
		string animName = "TurnCW90";
		if (!Samus.facingLeft) animName = "TurnCCW90";
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName)) 
			yield return null;
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 0 , 0);				
		
		// Animate samus
		Samus.instance.anim.Play("PickUp");
		while (Samus.instance.anim["PickUp"].normalizedTime < 0.45f)
			yield return null;
		Samus.instance.anim["PickUp"].speed = 0;
		
		yield return new WaitForSeconds(0.5f);
		
		// Destroy the stuff
		foreach (GameObject g in stuffToDestroy)
			Destroy(g);
		
		Samus.instance.CameraTriggerExited();
		
		yield return new WaitForSeconds(0.5f);
		
		Samus.instance.anim["PickUp"].speed = 1;
		
		while (Samus.instance.anim.IsPlaying("PickUp")) 
			yield return null;

		// Always turns CCW and ends facing left, whichever way the player faced on arrival.
		animName = "TurnCCW90";
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName)) 
			yield return null;
				
		Samus.instance.charTransform.eulerAngles = new Vector3(0, -90, 0);
		Samus.facingLeft = true;
					
		Samus.instance.anim.Play("Idle");
	}
}
