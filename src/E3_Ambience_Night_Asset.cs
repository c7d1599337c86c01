/*
 * Provides the looping clip that Area3_Ambience_Asset returns for Opening and, renamed "NULL", for
 * its default case.
 */
using UnityEngine;

public class E3_Ambience_Night_Asset{
	
	public static string clipName = "E3_Ambience_Night";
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
