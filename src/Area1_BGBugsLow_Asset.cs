/*
 * Gives settings for a clip on the ambience bus with attenuation 15; loop has no initializer, so
 * it is false and every ReturnClip result is non-looping unless the field is changed.
 */
using UnityEngine;

public class Area1_BGBugsLow_Asset{
	
	public static string clipName = "Area1_BGBugsLow";
	public static float volume = 0.5011872f;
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
		return 15f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
