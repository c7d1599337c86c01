/*
 * Provides the looping clip for the Civic_Party state of Area2_Ambience_Asset, whose default case
 * also borrows these settings under the name "NULL".
 */
using UnityEngine;

public class E2_Amb_Civic_Party_Asset{
	
	public static string clipName = "E2_Amb_Civic_Party";
	public static float volume = 0.2511886f;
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
