/*
 * Picks one of the three numbered gunfire clips at random and scales that clip's volume by this
 * class's volume. It also gives its own attenuation of 30 and the NPC bus in place of the numbered
 * classes' values.
 */
using UnityEngine;
public class ArmyRobot_FireGun_Asset
{
	public static float volume = 0.630957429F; 
	public static WwiseClipInfo ReturnClip()
	{
		// The integer Random.Range excludes its upper bound, so this yields 0, 1 or 2.
		int rndClip = Random.Range (0, 3);
		switch (rndClip) {
		case 0: {
			WwiseClipInfo output = ArmyRobot_FireGun_01_Asset.ReturnClip ();
				// With the numbered class's volume of 1, the result is 1 × 0.630957429 =
				// 0.630957429.
				output.volume *= volume;
			return output;
		}
		case 1: {
			WwiseClipInfo output = ArmyRobot_FireGun_02_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 2: {
			WwiseClipInfo output = ArmyRobot_FireGun_03_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		}
		WwiseClipInfo fallback = ArmyRobot_FireGun_01_Asset.ReturnClip ();
		fallback.volume *= volume;
		return fallback;
	}
	public static float ReturnAttenuation()
	{
		return 30;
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
