/// <summary>
/// ReturnClip builds a fresh non-looping WwiseClipInfo from clipName at volume 1 and pitch 1. The
/// remaining getters supply attenuation 75, fade-in 2, an empty state group and the player bus.
/// </summary>
public class Area1_CrossWinchDestroyed_Asset
{
	public static bool loop;

	public static string clipName = "Area1_CrossWinchDestroyed";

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
