/// <summary>
/// Non-looping clip on the UI bus, built with a reduced volume of 0.7943282 and pitch 1. It reports
/// attenuation 500, fade-in 2 and no state group.
/// </summary>
public class Area1_EvaluatorScrewUpScreen_Asset
{
	public static bool loop;

	public static string clipName = "Area1_EvaluatorScrewUpScreen";

	public static float volume = 0.7943282f;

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
		return 500f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return UI_Bus.instance;
	}
}
