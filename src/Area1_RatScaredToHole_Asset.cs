/// <summary>
/// Non-looping clip built at volume 1 and pitch 1. It shares attenuation 30 with the elevator rat
/// clip and plays through the player bus.
/// </summary>
public class Area1_RatScaredToHole_Asset
{
	public static bool loop;

	public static string clipName = "Area1_RatScaredToHole";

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
		return 30f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
