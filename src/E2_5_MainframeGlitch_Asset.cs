/// <summary>
/// One-shot clip at volume 1 and pitch 1 that routes to the ambience bus. It has attenuation 500,
/// fade-in 2 and an empty state group name.
/// </summary>
public class E2_5_MainframeGlitch_Asset
{
	public static bool loop;

	public static string clipName = "E2_5_MainframeGlitch";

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
		return Ambience_Bus.instance;
	}
}
