/// <summary>
/// Holds static settings for a looping sound, with loop set to true. ReturnClip reads the fields on
/// each call, and the other methods return an empty state group, a fade time of 2, a range of 30
/// and Player_Bus.
/// </summary>
public class E2_ClimbLadder_Start_Asset
{
	public static bool loop = true;

	public static string clipName = "E2_ClimbLadder_Start";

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
		return 30f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
