/// <summary>
/// Non-looping clip built at volume 0.5623413 and pitch 1, matching its stop counterpart. It
/// reports attenuation 75, fade-in 2, no state group and the player bus.
/// </summary>
public class Area1_FreightElevatorStart_Asset
{
	public static bool loop;

	public static string clipName = "Area1_FreightElevatorStart";

	public static float volume = 0.5623413f;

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
