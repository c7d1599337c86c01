/// <summary>
/// Builds a non-looping clip at volume 1 and pitch 1, with the same settings as the crossed-beam
/// clip: attenuation 75, fade-in 2, no state group and the player bus.
/// </summary>
public class Area1_MotionSensorPlayerHidWhileGunFiring_Asset
{
	public static bool loop;

	public static string clipName = "Area1_MotionSensorPlayerHidWhileGunFiring";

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
		return 75f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
