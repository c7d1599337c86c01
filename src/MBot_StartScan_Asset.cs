/*
 * Describes one non-looping clip at a fixed volume of about 0.501, sent to the NPC bus with
 * attenuation 15.
 */
using UnityEngine;

public class MBot_StartScan_Asset  {
	
	public static string clipName = "MBot_StartScan";
	public static float volume = 0.5011871504783630f;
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
		return 15f;
	}
	
	public static AudioBus ReturnBusInstance() {
		return NPC_Bus.instance;
	}
}
