/// <summary>
/// One-shot clip whose ReturnClip uses the reduced volume 0.5623413 at pitch 1. Its getters give
/// attenuation 75, fade-in 2, an empty state group and the player bus.
/// </summary>
public class Area1_EvaluatorShutDoorLockingPlayerIn_Asset
{
	public static bool loop;

	public static string clipName = "Area1_EvaluatorShutDoorLockingPlayerIn";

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
