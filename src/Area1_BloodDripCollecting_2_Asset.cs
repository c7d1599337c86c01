/// <summary>
/// Second non-looping variant chosen at random by Area1_BloodDripCollecting_Asset, which scales
/// this clip's volume of 1. It has no state group, fade-in 2, attenuation 500 and the master bus.
/// </summary>
public class Area1_BloodDripCollecting_2_Asset
{
	public static bool loop;

	public static string clipName = "Area1_BloodDripCollecting_2";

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
		return 500f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
