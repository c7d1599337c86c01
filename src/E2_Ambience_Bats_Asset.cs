/*
 * Returns settings for a non-looping clip, since loop defaults to false, sent to the player bus at
 * volume 0.5623413.
 */
using UnityEngine;

public class E2_Ambience_Bats_Asset{
	
	public static string clipName = "E2_Ambience_Bats";
	public static float volume = 0.5623413f;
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
		return 500f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
