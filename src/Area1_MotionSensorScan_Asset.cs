/// <summary>
/// Unlike most clips here, this one sets loop to true, so ReturnClip hands back a looping clip at
/// volume 1. It uses a short attenuation of 15 on the ambience bus.
/// </summary>
public class Area1_MotionSensorScan_Asset
{
	public static string clipName = "Area1_MotionSensorScan";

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
		return 15f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
}
