/// <summary>
/// Static data for the Labs state: a looping clip at volume and pitch 1. Area2_Music_Asset returns
/// it, scaled by its own volume, while E2_Music is Labs.
/// </summary>
public class Area2_Music_Labs_Asset
{
	public static bool loop = true;

	public static string clipName = "Area2_Music_Labs";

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
