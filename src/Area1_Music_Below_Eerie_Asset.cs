/// <summary>
/// Looping track that Area1_Music_Asset returns when the music state is "bottom", scaling its
/// volume of 1. The getters give attenuation 500, fade-in 2 and the master bus.
/// </summary>
public class Area1_Music_Below_Eerie_Asset
{
	public static string clipName = "Area1_Music_Below_Eerie";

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
