/// <summary>
/// Non-looping clip whose attenuation of 112.5 is larger than the 75 used by its neighbours.
/// ReturnClip builds it at volume 1 and pitch 1, and it plays on the player bus.
/// </summary>
public class Area1_DroidStalk_Robots_Asset
{
	public static bool loop;

	public static string clipName = "Area1_DroidStalk_Robots";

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
		return 112.5f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
