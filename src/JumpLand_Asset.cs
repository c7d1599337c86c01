/*
 * Chooses a landing sound by the surface string in AudioWrapper.Surface and hands off to a
 * per-surface class, which picks a random clip. The result is tagged with the surface name as its
 * initialStateName and scaled again by this class's volume, so volumes multiply down the chain.
 */
using UnityEngine;

public class JumpLand_Asset
{
	public static float volume = 1f;
	public static WwiseClipInfo ReturnClip()
	{
		// Matching is exact and case-sensitive. A null or unlisted surface falls through to
		// default.
		switch(AudioWrapper.Surface)
		{
			case "CementWet":
			WwiseClipInfo result = JumpLandWetCement_Asset.ReturnClip();
			result.initialStateName = "CementWet";
			// Volumes compound. For example, a clip at 1, scaled to 0.5 by JumpLandWetCement_Asset
			// and then by 0.8 here, ends at 0.4.
			result.volume *= volume;
			return result;
			case "Grass":
			WwiseClipInfo result2 = JumpLandGrass_Asset.ReturnClip();
			result2.initialStateName = "Grass";
			result2.volume *= volume;
			return result2;
			case "Metal":
			WwiseClipInfo result3 = JumpLandMetal_Hollow_Asset.ReturnClip();
			result3.initialStateName = "Metal";
			result3.volume *= volume;
			return result3;
			case "DeepWater":
			WwiseClipInfo result4 = JumpLandDeepWater_Asset.ReturnClip();
			result4.initialStateName = "DeepWater";
			result4.volume *= volume;
			return result4;
			case "Carpet":
			WwiseClipInfo result5 = JumpLandCarpet_Asset.ReturnClip();
			result5.initialStateName = "Carpet";
			result5.volume *= volume;
			return result5;
			case "Cement":
			WwiseClipInfo result6 = JumpLandCement_Asset.ReturnClip();
			result6.initialStateName = "Cement";
			result6.volume *= volume;
			return result6;
			case "Water":
			WwiseClipInfo result7 = JumpLandWater_Asset.ReturnClip();
			result7.initialStateName = "Water";
			result7.volume *= volume;
			return result7;
			// The "Dirt" surface is served by the cave landing set, so the state name is "Dirt"
			// while the clip comes from JumpLandCave_Asset.
			case "Dirt":
			WwiseClipInfo result8 = JumpLandCave_Asset.ReturnClip();
			result8.initialStateName = "Dirt";
			result8.volume *= volume;
			return result8;
			case "WetMoss":
			WwiseClipInfo result9 = JumpLandWetMoss_Asset.ReturnClip();
			result9.initialStateName = "WetMoss";
			result9.volume *= volume;
			return result9;
			// An unmatched surface still builds a wet-cement clip, but overwrites its clipName
			// with "NULL" and sets no initialStateName.
			default:
			WwiseClipInfo result10 = JumpLandWetCement_Asset.ReturnClip();
			result10.clipName = "NULL";
			result10.volume *= volume;
			return result10;
		}
	}
	public static float ReturnAttenuation()
	{
		// Fixed at 75 whatever the surface. The per-surface classes' own value of 500 is not read
		// here.
		return 75f;
	}
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
