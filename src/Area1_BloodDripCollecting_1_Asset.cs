/// <summary>
/// Non-looping variant that Area1_BloodDripCollecting_Asset picks one time in three. ReturnClip
/// builds a WwiseClipInfo at volume 1 and pitch 1, and the getters report attenuation 500 on the
/// master bus.
/// </summary>
public class Area1_BloodDripCollecting_1_Asset
{
	public static bool loop;

	public static string clipName = "Area1_BloodDripCollecting_1";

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
