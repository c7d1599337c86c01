/// <summary>
/// First of three drip variants used by Area1_BloodDrip_Asset. ReturnClip builds a non-looping clip
/// at volume 1 and pitch 1, with attenuation 500 on the master bus.
/// </summary>
public class Area1_BloodDrip_1_Asset
{
	public static bool loop;

	public static string clipName = "Area1_BloodDrip_1";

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
