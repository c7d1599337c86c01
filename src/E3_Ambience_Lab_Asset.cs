/*
 * Provides the looping clip that Area3_Ambience_Asset returns for InDecon, at the low base volume
 * 0.1778279 on the master bus.
 */
using UnityEngine;

public class E3_Ambience_Lab_Asset{
	
	public static string clipName = "E3_Ambience_Lab";
	public static float volume = 0.1778279f;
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
