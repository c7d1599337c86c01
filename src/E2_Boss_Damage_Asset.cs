/// <summary>
/// E2_Boss_Damage reads these settings: Awake sets the source's maxDistance to 22.5, follows
/// NPC_Bus, and skips state listening because the group name is empty, then PlayEvent loads the
/// clip from "SFX/".
/// </summary>
public class E2_Boss_Damage_Asset
{
	public static bool loop;

	public static string clipName = "E2_Boss_Damage";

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
		return 22.5f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return NPC_Bus.instance;
	}
}
