/// <summary>
/// Randomly returns one of three cave landing clips, scaled by this class's static volume.
/// JumpLand_Asset calls it when the surface is "Dirt".
/// </summary>
public class JumpLandCave_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo result;
		switch(UnityEngine.Random.Range(0, 3))
		{
			case 0:
			result = sfx_mc_fs_cave_jump_land_01_Asset.ReturnClip();
			// Multiplies after the clip is built. For example, a clip volume of 1 and a volume
			// here of 0.7 give 0.7.
			result.volume *= volume;
			return result;
			case 1:
			result = sfx_mc_fs_cave_jump_land_02_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			case 2:
			result = sfx_mc_fs_cave_jump_land_03_Asset.ReturnClip();
			result.volume *= volume;
			return result;
			default:
			result = sfx_mc_fs_cave_jump_land_01_Asset.ReturnClip();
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
