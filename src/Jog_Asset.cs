using UnityEngine;

public class Jog_Asset {
	public static float volume = 1.0f;

	public static WwiseClipInfo ReturnClip() {
		// Chooses a surface clip by exact, case-sensitive match on AudioWrapper.Surface.
		switch(AudioWrapper.Surface) {
		case "CementWet":
			{
				WwiseClipInfo clip = JogWetCement_Asset.ReturnClip();
				clip.initialStateName = "CementWet";
				// Scales the child's volume: 1f times a Jog volume of 0.8f gives 0.8f.
				clip.volume *= Jog_Asset.volume;
				return clip;
			}
		case "Carpet":
			{
				WwiseClipInfo clip = JogCarpet_Asset.ReturnClip();
				clip.initialStateName = "Carpet";
				clip.volume *= Jog_Asset.volume;
				return clip;
			}
		case "Water":
			{
				WwiseClipInfo clip = JogWater_Asset.ReturnClip();
				clip.initialStateName = "Water";
				clip.volume *= Jog_Asset.volume;
				return clip;
			}
		case "WetMoss":
			{
				WwiseClipInfo clip = JogWetMoss_Asset.ReturnClip();
				clip.initialStateName = "WetMoss";
				clip.volume *= Jog_Asset.volume;
				return clip;
			}
		// Unmatched or null surfaces fall back to wet-cement settings under clip name "NULL".
		default:
			{
				WwiseClipInfo clip = JogWetCement_Asset.ReturnClip();
				clip.clipName = "NULL";
				clip.volume *= Jog_Asset.volume;
				return clip;
			}
		}
	}
}
