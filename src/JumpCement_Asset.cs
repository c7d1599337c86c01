/// <summary>
/// Picks one of two cement jump clips with equal odds and scales the clip's volume by the static
/// volume field. It reports Player_Bus as its bus.
/// </summary>
public class JumpCement_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		switch(UnityEngine.Random.Range(0, 2))
		{
			case 0:
			result = sfx_mc_fs_cement_jump_01_Asset.ReturnClip();
			// Scales only the returned clip. For example, a clip at 1 with this volume at 0.5
			// yields 0.5, and the leaf class's own static volume stays 1.
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_cement_jump_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_cement_jump_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
		}
	}
	public static float ReturnAttenuation()
	{
		return 500f;
	}
	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}
}
