/// <summary>
/// Looping track that Area1_Music_Asset uses both for the "main" state and as its fallback. It is
/// built at volume 1 and pitch 1, with attenuation 500 on the master bus.
/// </summary>
public class Area1_Music_Curious_Asset
{
	public static string clipName = "Area1_Music_Curious";

	public static float volume = 1f;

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
		return 500f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
