/*
 * Provides the looping full-volume clip that Area2_Ambience_Asset returns for its Opening state,
 * built fresh from the static fields on each call.
 */
using UnityEngine;

public class E2_Amb_Opening_Asset{
	
	public static string clipName = "E2_Amb_Opening";
	public static float volume = 1f;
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
