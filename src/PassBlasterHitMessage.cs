/*
 * Relays blaster hits from this collider to target via SendMessage, and flashlight focus events
 * too when passFlashlight is set.
 */
using UnityEngine;

public class PassBlasterHitMessage : MonoBehaviour {

	public GameObject target;
	public bool passFlashlight;
	public bool specifyMessageIsSent;

	private void BlasterHit(float[] data)
	{
		// specifyMessageIsSent lets the target tell relayed hits, sent as BlasterHitViaPassScript,
		// apart from direct ones.
		if(!specifyMessageIsSent)
        target.SendMessage("BlasterHit",data);
		else
		target.SendMessage("BlasterHitViaPassScript",data);
	}

	private void OnTriggerEnter(Collider other)
	{
		if(passFlashlight)
		if(other.collider.tag == "Flashlight")
		{
			FlashLightFocus();
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if(passFlashlight)
		if(other.collider.tag == "Flashlight")
		{
			FlashLightUnFocus();
		}
	}

	private void FlashLightFocus()
	{
		target.SendMessage("FlashLightFocus");
	}

	private void FlashLightUnFocus()
	{
		target.SendMessage("FlashLightUnFocus");
	}

	/// <summary>
	/// Forwards the switch-off regardless of passFlashlight.
	/// </summary>
	private void FlashLightSwitchedOff()
	{
		Debug.Log("Flashlight switched off should have been called");
		target.SendMessage("FlashLightSwitchedOff");
	}
}
