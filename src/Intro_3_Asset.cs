/*
 * Describes one non-looping clip at a fixed volume of about 0.891, sent to the ambience bus with
 * attenuation 500.
 */
using UnityEngine;

public class Intro_3_Asset  {
	
	public static string clipName = "Intro_3";
	public static float volume = 0.8912509381337460f;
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
		return Ambience_Bus.instance;
	}
}
