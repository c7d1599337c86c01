/*
 * Holds looping clip settings on the ambience bus that Area1_Ambience_Layer_Asset returns for both
 * its "bottom" and "main" states; the static fields feed each new WwiseClipInfo.
 */
using UnityEngine;

public class Area1_AmbientLayer_Asset{
	
	public static string clipName = "Area1_AmbientLayer";
	public static float volume = 0.5011872f;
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
