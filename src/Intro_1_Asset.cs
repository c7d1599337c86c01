/*
 * Describes one non-looping clip at a fixed volume of about 0.708, sent to the music bus with
 * attenuation 500.
 */
using UnityEngine;

public class Intro_1_Asset  {
	
	public static string clipName = "Intro_1";
	public static float volume = 0.7079457843841380f;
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
		return 500;
	}
	
	public static AudioBus ReturnBusInstance() {
		return Music_Bus.instance;
	}
}
