/*
 * Gives settings for the looping layer clip that Area2_Ambience_Layer_Asset plays for Civic_Main
 * and Vents, at base volume 0.3548134 on the master bus.
 */
using UnityEngine;

public class Area2_AmbientElement_01_Asset{
	
	public static string clipName = "Area2_AmbientElement_01";
	public static float volume = 0.3548134f;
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
