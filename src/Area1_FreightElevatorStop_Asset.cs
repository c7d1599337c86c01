/// <summary>
/// Companion to the start clip, with the same volume of 0.5623413, pitch 1 and no looping. It has
/// attenuation 75, fade-in 2 and the player bus.
/// </summary>
public class Area1_FreightElevatorStop_Asset
{
	public static bool loop;

	public static string clipName = "Area1_FreightElevatorStop";

	public static float volume = 0.5623413f;

	public static WwiseClipInfo ReturnClip()
	{
		return new WwiseClipInfo(clipName, volume, 1f, loop);
	}

	public static string ReturnStateGroupName()
	{
		return "";
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
	}

	public static float ReturnAttenuation()
	{
		return 75f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
