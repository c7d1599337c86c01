/// <summary>
/// Third collecting-drip variant. ReturnClip pairs clipName with volume 1, pitch 1 and loop, which
/// stays false. The other getters give an empty state group, fade-in 2, attenuation 500 and the
/// master bus.
/// </summary>
public class Area1_BloodDripCollecting_3_Asset
{
	public static bool loop;

	public static string clipName = "Area1_BloodDripCollecting_3";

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
