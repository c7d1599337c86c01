/*
 * Picks one of the seven numbered idle clips at random and multiplies that clip's volume by this
 * class's volume. It returns its own attenuation of 30 and the NPC bus rather than the numbered
 * classes' 500 and master bus.
 */
using UnityEngine;
public class ArmyRobot_Idle_Asset
{
	public static float volume = 0.501187265F; 
	public static WwiseClipInfo ReturnClip()
	{
		// The integer Random.Range excludes its upper bound, so this yields 0 through 6, one value
		// for each of the seven cases. Adding a clip needs both a new case and a higher bound.
		int rndClip = Random.Range (0, 7);
		switch (rndClip) {
		case 0: {
			WwiseClipInfo output = ArmyRobot_Idle_01_Asset.ReturnClip ();
				// With the numbered class's volume of 1, the result is 1 × 0.501187265 =
				// 0.501187265.
				output.volume *= volume;
			return output;
		}
		case 1: {
			WwiseClipInfo output = ArmyRobot_Idle_02_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 2: {
			WwiseClipInfo output = ArmyRobot_Idle_03_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 3: {
			WwiseClipInfo output = ArmyRobot_Idle_04_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 4: {
			WwiseClipInfo output = ArmyRobot_Idle_05_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 5: {
			WwiseClipInfo output = ArmyRobot_Idle_06_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		case 6: {
			WwiseClipInfo output = ArmyRobot_Idle_07_Asset.ReturnClip ();
				output.volume *= volume;
			return output;
		}
		}
		WwiseClipInfo fallback = ArmyRobot_Idle_01_Asset.ReturnClip ();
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
