/// <summary>
/// ReturnClip creates a new one-shot WwiseClipInfo from clipName at volume 1 and pitch 1.
/// Attenuation is 75, fade-in 2, the state group is empty and the bus is the player bus.
/// </summary>
public class Area1_FallenARIDRemovedPowerCell_Asset
{
	public static bool loop;

	public static string clipName = "Area1_FallenARIDRemovedPowerCell";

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
