/*
 * Supplies the static settings of one non-looping clip, one of the three that
 * Generic_WeaponHitCement_Asset picks from at random.
 */
using UnityEngine;

public class Generic_WeaponHitCement_02_Asset  {
	
	public static string clipName = "Generic_WeaponHitCement_02";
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
