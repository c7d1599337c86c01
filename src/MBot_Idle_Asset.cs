/*
 * Describes one looping clip at a low volume of about 0.126, sent to the NPC bus with attenuation
 * 15.
 */
using UnityEngine;

public class MBot_Idle_Asset  {
	
	public static string clipName = "MBot_Idle";
	public static float volume = 0.1258925411794170f;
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
