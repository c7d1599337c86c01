/// <summary>
/// Returns one of four cement landing clips, chosen uniformly, with its volume multiplied by the
/// static volume field. JumpLand_Asset routes the "Cement" surface here, and the other settings
/// come back as constants on Player_Bus.
/// </summary>
public class JumpLandCement_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		// Draws 0 to 3 because the upper bound is exclusive. Setting volume to 0 here mutes every
		// cement landing, whichever clip is drawn.
		switch(UnityEngine.Random.Range(0, 4))
		{
			case 0:
			result = sfx_mc_fs_cement_jump_land_01_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_cement_jump_land_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_cement_jump_land_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 3:
			result = sfx_mc_fs_cement_jump_land_04_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_cement_jump_land_01_Asset.ReturnClip();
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
