/// <summary>
/// Describes a single non-looping clip: ReturnClip builds it at volume 1 and pitch 1. The getters
/// give an empty state group, fade-in 2, attenuation 75 and the player bus.
/// </summary>
public class Area1_CrossARIDDecloak_Asset
{
	public static bool loop;

	public static string clipName = "Area1_CrossARIDDecloak";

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
