/*
 * Describes one non-looping clip at a fixed volume of about 0.398, sent to the player bus with
 * attenuation 75.
 */
using UnityEngine;

public class Generic_PickUpObject_Asset  {
	
	public static string clipName = "Generic_PickUpObject";
	public static float volume = 0.3981071705534970f;
	public static bool loop = false;
	
	/// <summary>
	/// Reads the static fields on each call, so changes to them apply to later clips.
	/// </summary>
	public static WwiseClipInfo ReturnClip() {
		return new WwiseClipInfo(clipName, volume, 1f, loop, "");
	}
	
	public static string ReturnStateGroupName() {
      return "";
   }
	
	public static float ReturnFadeInTime() {
		return 2;
	}
	
	public static float ReturnAttenuation() {
		return 75;
	}
	
	public static AudioBus ReturnBusInstance() {
		return Player_Bus.instance;
	}
}
