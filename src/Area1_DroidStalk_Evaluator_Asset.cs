/// <summary>
/// Describes a non-looping clip at volume 1 and pitch 1. It has an empty state group, fade-in 2,
/// attenuation 75 and the player bus.
/// </summary>
public class Area1_DroidStalk_Evaluator_Asset
{
	public static bool loop;

	public static string clipName = "Area1_DroidStalk_Evaluator";

	public static float volume = 1f;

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
