/*
 * Describes one non-looping clip at full volume of 1, sent to the UI bus with attenuation 75.
 */
using UnityEngine;

public class ReturnTimeToNormal_Asset  {
	
	public static string clipName = "ReturnTimeToNormal";
	public static float volume = 1f;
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
		return UI_Bus.instance;
	}
}
