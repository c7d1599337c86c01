/*
 * Static settings for one looping ambience clip. ReturnClip packs the name, volume and loop flag
 * into a WwiseClipInfo. The other getters return a fixed fade-in time, an attenuation, an empty
 * state group name and the Ambience_Bus instance.
 */
using UnityEngine;

public class amb_point_spark_loop_Asset
{
	public static string clipName = "amb_point_spark_loop";
	public static float volume = 0.281838346f; 
	public static bool loop = true; 

	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo clip = new WwiseClipInfo(clipName, volume, 1, loop, string.Empty);
		return clip;
	}

	public static string ReturnStateGroupName()
	{
		string stateGroupName = string.Empty;
		return stateGroupName;
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
	}

	public static float ReturnAttenuation()
	{
		return 15.0f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
