/*
 * Returns settings for a one-shot clip on the player bus: loop defaults to false, volume is
 * 0.7079458 and attenuation is 75.
 */
using UnityEngine;

public class sfx_area1_robot_arm_yank_Asset{
	
	public static string clipName = "sfx_area1_robot_arm_yank";
	public static float volume = 0.7079458f;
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
		return 75f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
