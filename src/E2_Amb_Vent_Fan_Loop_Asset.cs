/*
 * Returns settings for a looping clip on the ambience bus with attenuation 15, lower than the 500
 * used by the area ambience clips.
 */
using UnityEngine;

public class E2_Amb_Vent_Fan_Loop_Asset{
	
	public static string clipName = "E2_Amb_Vent_Fan_Loop";
	public static float volume = 0.4466836f;
	public static bool loop = true;
	
	public static WwiseClipInfo ReturnClip()
	{
		return new WwiseClipInfo(clipName,volume,1f,loop,string.Empty);
	}

	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}
	
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
	
	public static float ReturnAttenuation()
	{
		return 15f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
