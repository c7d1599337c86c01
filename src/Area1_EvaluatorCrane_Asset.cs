/// <summary>
/// ReturnClip wraps clipName with volume 1, pitch 1 and loop, which stays false. The getters report
/// no state group, fade-in 2, attenuation 75 and the player bus.
/// </summary>
public class Area1_EvaluatorCrane_Asset
{
	public static bool loop;

	public static string clipName = "Area1_EvaluatorCrane";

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
