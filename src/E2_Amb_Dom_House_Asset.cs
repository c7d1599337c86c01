/*
 * Provides the looping clip that Area2_Ambience_Asset returns for Dom_House, at base volume
 * 0.3981072 before that class's volume is applied.
 */
using UnityEngine;

public class E2_Amb_Dom_House_Asset{
	
	public static string clipName = "E2_Amb_Dom_House";
	public static float volume = 0.3981072f;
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
