/// <summary>
/// One-shot clip on the NPC bus with the shortest attenuation here, 20. ReturnClip builds it at
/// volume 1 and pitch 1, with loop left false.
/// </summary>
public class Area1_DroidStalk_End_Asset
{
	public static bool loop;

	public static string clipName = "Area1_DroidStalk_End";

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
		return 20f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return NPC_Bus.instance;
	}
}
