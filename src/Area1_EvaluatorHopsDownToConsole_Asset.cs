/// <summary>
/// Builds a fresh non-looping WwiseClipInfo at volume 1 and pitch 1 on each ReturnClip call. The
/// getters give attenuation 75, fade-in 2, an empty state group and the player bus.
/// </summary>
public class Area1_EvaluatorHopsDownToConsole_Asset
{
	public static bool loop;

	public static string clipName = "Area1_EvaluatorHopsDownToConsole";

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
