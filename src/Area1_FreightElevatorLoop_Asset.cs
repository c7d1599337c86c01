/*
 * Returns fixed settings for a looping clip that goes to the player bus rather than the ambience
 * bus, with attenuation 75 and volume 0.4466836.
 */
using UnityEngine;

public class Area1_FreightElevatorLoop_Asset{
	
	public static string clipName = "Area1_FreightElevatorLoop";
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
		return 75f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
