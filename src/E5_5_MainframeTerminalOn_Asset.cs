/// <summary>
/// Non-looping clip whose ReturnClip uses clipName as stored, at volume 0.6309574 and pitch 1. The
/// getters give attenuation 30, fade-in 2 and the player bus.
/// </summary>
public class E5_5_MainframeTerminalOn_Asset
{
	public static bool loop;

	public static string clipName = "E2_5_MainframeTerminalOn";

	public static float volume = 0.6309574f;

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
