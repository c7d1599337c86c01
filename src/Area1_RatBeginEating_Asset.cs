/// <summary>
/// Looping clip, since loop is initialized to true, built at a low volume of 0.2238721 and pitch 1.
/// It reports attenuation 75, fade-in 2 and the player bus.
/// </summary>
public class Area1_RatBeginEating_Asset
{
	public static string clipName = "Area1_RatBeginEating";

	public static float volume = 0.2238721f;

	public static bool loop = true;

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
