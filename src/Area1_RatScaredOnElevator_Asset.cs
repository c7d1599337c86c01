/// <summary>
/// One-shot clip at volume 1 and pitch 1 with a shorter attenuation of 30. It has no state group,
/// fade-in 2 and the player bus.
/// </summary>
public class Area1_RatScaredOnElevator_Asset
{
	public static bool loop;

	public static string clipName = "Area1_RatScaredOnElevator";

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
