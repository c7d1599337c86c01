/*
 * Picks one of the three numbered death clips at random and multiplies that clip's volume by this
 * class's volume. The attenuation of 45 and the NPC bus given here differ from the numbered
 * classes' 500 and master bus.
 */
using UnityEngine;
public class ArmyRobot_DeathSound_Asset
{
	public static float volume = 1.0f; 
	public static WwiseClipInfo ReturnClip()
	{
		// Unity's integer Random.Range excludes its upper bound, so this yields 0, 1 or 2,
		// matching the three cases.
		int rndClip = Random.Range (0, 3);
		switch (rndClip) {
		case 0: {
			WwiseClipInfo output = ArmyRobot_DeathSound_01_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 1: {
			WwiseClipInfo output = ArmyRobot_DeathSound_02_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 2: {
			WwiseClipInfo output = ArmyRobot_DeathSound_03_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		}
		WwiseClipInfo fallback = ArmyRobot_DeathSound_01_Asset.ReturnClip ();
		fallback.volume *= volume;
		return fallback;
	}
	public static float ReturnAttenuation()
	{
		return 45;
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
