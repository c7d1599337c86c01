/*
 * Gives settings for the looping layer clip used by Area2_Ambience_Layer_Asset for Civic_Party,
 * Dom_House and, renamed "NULL", its default case.
 */
using UnityEngine;

public class Area2_AmbientElement_House_Asset{
	
	public static string clipName = "Area2_AmbientElement_House";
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
