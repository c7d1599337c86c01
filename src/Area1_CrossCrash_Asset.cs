/// <summary>
/// Non-looping clip description: volume 1, pitch 1, no state group, fade-in 2 and attenuation 75.
/// It routes through the player bus like the other cross events.
/// </summary>
public class Area1_CrossCrash_Asset
{
	public static bool loop;

	public static string clipName = "Area1_CrossCrash";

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
