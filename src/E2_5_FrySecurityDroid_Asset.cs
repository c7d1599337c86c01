/// <summary>
/// Non-looping clip built at the reduced volume 0.5623413 and pitch 1. It reports attenuation 30,
/// fade-in 2, no state group and the player bus.
/// </summary>
public class E2_5_FrySecurityDroid_Asset
{
	public static bool loop;

	public static string clipName = "E2_5_FrySecurityDroid";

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
		return 30f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
