/*
 * Provides the looping clip that Area2_Ambience_Asset returns for Recycling, at base volume
 * 0.7079458 on the master bus.
 */
using UnityEngine;

public class E2_Amb_Recycling_Asset{
	
	public static string clipName = "E2_Amb_Recycling";
	public static float volume = 0.7079458f;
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
		return 500f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
