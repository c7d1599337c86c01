/*
 * Describes one looping clip at a fixed volume of about 0.316, sent to the NPC bus with
 * attenuation 15.
 */
using UnityEngine;

public class MBot_StartScan_loop_Asset  {
	
	public static string clipName = "MBot_StartScan_loop";
	public static float volume = 0.3162277660168380f;
	public static bool loop = true;
	
	/// <summary>
	/// Passes loop as true, so the clip info asks for repeated playback.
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
