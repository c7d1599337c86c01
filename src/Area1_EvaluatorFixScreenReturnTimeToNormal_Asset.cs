/// <summary>
/// Non-looping clip at volume 1 and pitch 1 that is routed to the UI bus instead of the player bus.
/// It has attenuation 75, fade-in 2 and no state group.
/// </summary>
public class Area1_EvaluatorFixScreenReturnTimeToNormal_Asset
{
	public static bool loop;

	public static string clipName = "Area1_EvaluatorFixScreenReturnTimeToNormal";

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
		return UI_Bus.instance;
	}
}
