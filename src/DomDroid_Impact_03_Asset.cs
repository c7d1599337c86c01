/*
 * Supplies the static settings of one non-looping clip, one of the three that
 * DomDroid_Impact_Asset picks from at random.
 */
using UnityEngine;

public class DomDroid_Impact_03_Asset  {
	
	public static string clipName = "DomDroid_Impact_03";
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
		return 500;
	}
	
	public static AudioBus ReturnBusInstance() {
		return Master_Audio_Bus_Bus.instance;
	}
}
