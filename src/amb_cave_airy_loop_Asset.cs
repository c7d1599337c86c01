/*
 * Supplies the full-volume looping clip that Area1_Ambience_Asset picks for "bottom" and copies
 * under the name "NULL" for unknown states.
 */
using UnityEngine;

public class amb_cave_airy_loop_Asset{
	
	public static string clipName = "amb_cave_airy_loop";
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
		return Ambience_Bus.instance;
	}
}
