/*
 * Returns fixed settings for a looping clip: full volume, ambience bus and attenuation 15.
 * Changing the static fields alters every later ReturnClip result.
 */
using UnityEngine;

public class Area1_CloakedARIDloop_Asset{
	
	public static string clipName = "Area1_CloakedARIDloop";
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
		return 15f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
