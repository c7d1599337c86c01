/// <summary>
/// One-shot clip built at volume 0.4466836 and pitch 1, with loop left false. It reports
/// attenuation 22.5, fade-in 2, no state group and the player bus.
/// </summary>
public class gun_rifle_big_blast_50_cal_Asset
{
	public static bool loop;

	public static string clipName = "gun_rifle_big_blast_50_cal";

	public static float volume = 0.4466836f;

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
		return 22.5f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
}
