/// <summary>
/// One-shot clip whose ReturnClip creates a new WwiseClipInfo at volume 1, pitch 1, with loop
/// defaulting to false. It reports attenuation 75, fade-in 2 and the player bus.
/// </summary>
public class Area1_CrossCollapse_Asset
{
	public static bool loop;

	public static string clipName = "Area1_CrossCollapse";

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
