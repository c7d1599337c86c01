public class Mushroom_Regrow_Asset
{
	public static bool loop;

	public static string clipName = "Mushroom_Regrow";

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
		// 15f, the smallest attenuation in this set, paired with the NPC bus.
		return 15f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return NPC_Bus.instance;
	}
}
