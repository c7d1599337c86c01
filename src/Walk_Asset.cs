/*
 * Chooses a walking clip for the current AudioWrapper.Surface value by calling the matching
 * surface asset, tags it with the surface name and scales its volume by this class's 1.0.
 * Player_Footstep_Asset calls it for the Walk state and then replaces the surface tag with Walk.
 */
using UnityEngine;

public class Walk_Asset {
	public static float volume = 1.0f;

	public static WwiseClipInfo ReturnClip() {
		// The string switch is exact and case-sensitive, so a null or unlisted surface falls to
		// default.
		switch(AudioWrapper.Surface) {
		case "CementWet":
			{
				WwiseClipInfo clip = WalkWetCement_Asset.ReturnClip();
				clip.initialStateName = "CementWet";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "Grass":
			{
				WwiseClipInfo clip = WalkGrass_Asset.ReturnClip();
				clip.initialStateName = "Grass";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "Metal":
			{
				WwiseClipInfo clip = WalkMetal_Asset.ReturnClip();
				clip.initialStateName = "Metal";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "DeepWater":
			{
				WwiseClipInfo clip = WalkDeepWater_Asset.ReturnClip();
				clip.initialStateName = "DeepWater";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "Carpet":
			{
				WwiseClipInfo clip = WalkCarpet_Asset.ReturnClip();
				clip.initialStateName = "Carpet";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "Cement":
			{
				WwiseClipInfo clip = WalkCement_Asset.ReturnClip();
				clip.initialStateName = "Cement";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "Water":
			{
				WwiseClipInfo clip = WalkWater_Asset.ReturnClip();
				clip.initialStateName = "Water";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "Dirt":
			{
				// Dirt reuses the cave walking set, and its clip is tagged Dirt.
				WwiseClipInfo clip = WalkCave_Asset.ReturnClip();
				clip.initialStateName = "Dirt";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		case "WetMoss":
			{
				WwiseClipInfo clip = WalkWetMoss_Asset.ReturnClip();
				clip.initialStateName = "WetMoss";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		default:
			{
				// The default case builds a wet-cement clip, random pitch included, but renames it
				// NULL and does not set initialStateName.
				WwiseClipInfo clip = WalkWetCement_Asset.ReturnClip();
				clip.clipName = "NULL";
				clip.volume *= Walk_Asset.volume;
				return clip;
			}
		}
	}

	public static float ReturnAttenuation() {
		return 75;
	}

	public static AudioBus ReturnBusInstance() {
		return Master_Audio_Bus_Bus.instance;
	}

	public static string ReturnStateGroupName() {
		return string.Empty;
	}

	public static float ReturnFadeInTime() {
		return 2.0f;
	}
}
