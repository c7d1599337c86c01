/*
 * Returns settings for a full-volume clip on the master bus; loop is left at its default false, so
 * ReturnClip reports a non-looping clip.
 */
using UnityEngine;

public class E2_Amb_Metal_Loop_Asset{
	
	public static string clipName = "E2_Amb_Metal_Loop";
	public static float volume = 1f;
	public static bool loop;
	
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
		return 500f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
