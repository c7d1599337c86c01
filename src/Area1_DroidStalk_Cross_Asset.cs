/// <summary>
/// Non-looping clip at volume 1 and pitch 1 that uses the NPC bus rather than the player bus. It
/// has a smaller attenuation of 45, no state group and fade-in 2.
/// </summary>
public class Area1_DroidStalk_Cross_Asset
{
	public static bool loop;

	public static string clipName = "Area1_DroidStalk_Cross";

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
		return 45f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return NPC_Bus.instance;
	}
}
