/// <summary>
/// Static settings read by Player_HitInHead for its clip, crossfade time, hearing range and bus.
/// </summary>
public class Player_HitInHead_Asset
{
	public static bool loop;

	public static string clipName = "Player_HitInHead";

	public static float volume = 1f;

	public static WwiseClipInfo ReturnClip()
	{
		return new WwiseClipInfo(clipName, volume, 1f, loop);
	}

	public static string ReturnStateGroupName()
	{
		// Empty, so Player_HitInHead neither forces looping nor listens for state changes.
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
