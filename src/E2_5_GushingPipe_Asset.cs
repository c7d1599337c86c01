/// <summary>
/// Looping clip at volume 0.5011872 and pitch 1, placed on the ambience bus. Its attenuation of 15
/// is the shortest among the looping clips here, and fade-in is 2.
/// </summary>
public class E2_5_GushingPipe_Asset
{
	public static string clipName = "E2_5_GushingPipe";

	public static float volume = 0.5011872f;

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
		return 15f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
