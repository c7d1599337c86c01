/*
 * Provides the looping clip that Area2_Ambience_Asset returns for SecurityRoom; changing these
 * public fields changes every later ReturnClip result.
 */
using UnityEngine;

public class E2_Amb_SecurityRoom_Asset{
	
	public static string clipName = "E2_Amb_SecurityRoom";
	public static float volume = 0.6309574f;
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
