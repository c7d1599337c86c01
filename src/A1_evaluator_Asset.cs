/*
 * Supplies fixed playback settings for one looping clip, which Area1_Ambience_Asset picks for its
 * "evaluator" state; ReturnClip builds a new WwiseClipInfo from the public static fields on each
 * call.
 */
using UnityEngine;

public class A1_evaluator_Asset{
	
	public static string clipName = "A1_evaluator";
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
		return 500f;
	}
			
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
