/*
 * Builds a looping WwiseClipInfo from public static fields on each ReturnClip call, paired with
 * the ambience bus, attenuation 22.5 and a 2 second fade-in.
 */
using UnityEngine;

public class Area1_BGRunningWater_Asset{
	
	public static string clipName = "Area1_BGRunningWater";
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
		return 22.5f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
