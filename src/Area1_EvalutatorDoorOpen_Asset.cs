/// <summary>
/// Non-looping clip at volume 0.5623413 and pitch 1, the same volume as the door-shut and
/// freight-elevator clips. It uses attenuation 75 on the player bus.
/// </summary>
public class Area1_EvalutatorDoorOpen_Asset
{
	public static bool loop;

	public static string clipName = "Area1_EvalutatorDoorOpen";

	public static float volume = 0.5623413f;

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
