/*
 * Picks one of two numbered pounce clips at random and multiplies the returned clip's volume by
 * this class's volume, currently 1.0, which leaves it unchanged. It gives attenuation 22.5 and the
 * NPC bus.
 */
using UnityEngine;
public class DomDroid_Pounce_Asset
{
	public static float volume = 1.0f; 
	public static WwiseClipInfo ReturnClip()
	{
		// The integer Random.Range excludes its upper bound, so this yields 0 or 1, matching the
		// two cases.
		int rndClip = Random.Range (0, 2);
		switch (rndClip) {
		case 0:  {
			WwiseClipInfo output = DomDroid_Pounce_01_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 1: {
			WwiseClipInfo output = DomDroid_Pounce_02_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		}
		WwiseClipInfo fallback =	DomDroid_Pounce_01_Asset.ReturnClip ();
		fallback.volume *= volume;
		return fallback;
	}
	public static float ReturnAttenuation()
	{
		return 22.5F;
	}
	public static AudioBus ReturnBusInstance()
	{
		return NPC_Bus.instance;
	}
	public static float ReturnFadeInTime()
	{
		return 2;
	}
	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}
}
