/*
 * Provides the looping clip that Area2_Ambience_Asset returns for the Vents state, at base volume
 * 0.4466836 on the master bus.
 */
using UnityEngine;

public class E2_Amb_Vents_Asset{
	
	public static string clipName = "E2_Amb_Vents";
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
		return 500f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
