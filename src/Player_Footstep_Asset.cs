/*
 * Chooses the player footstep clip from the current AudioWrapper.Player_Footstep value. It calls
 * the matching movement asset, tags the result with that value and scales its volume by this
 * class's 0.1.
 */
using UnityEngine;


public class Player_Footstep_Asset {
	public static float volume = 0.1f;

	public static WwiseClipInfo ReturnClip() {
		// Each case overwrites the initialStateName that the inner asset set. A Walk clip that
		// Walk_Asset tagged Metal therefore leaves here tagged Walk.
		switch(AudioWrapper.Player_Footstep) {
		case "Jog":
			{
				WwiseClipInfo clip = Jog_Asset.ReturnClip();
				clip.initialStateName = "Jog";
				clip.volume *= Player_Footstep_Asset.volume;
				return clip;
			}
		case "JumpLand":
			{
				WwiseClipInfo clip = JumpLand_Asset.ReturnClip();
				clip.initialStateName = "JumpLand";
				clip.volume *= Player_Footstep_Asset.volume;
				return clip;
			}
		case "JumpTakeOff":
			{
				WwiseClipInfo clip = JumpTakeOff_Asset.ReturnClip();
				clip.initialStateName = "JumpTakeOff";
				clip.volume *= Player_Footstep_Asset.volume;
				return clip;
			}
		case "Walk":
			{
				WwiseClipInfo clip = Walk_Asset.ReturnClip();
				clip.initialStateName = "Walk";
				clip.volume *= Player_Footstep_Asset.volume;
				return clip;
			}
		// Any other value, null included, reuses a Jog clip renamed to NULL, still scaled by 0.1.
		default:
			{
				WwiseClipInfo clip = Jog_Asset.ReturnClip();
				clip.clipName = "NULL";
				clip.volume *= Player_Footstep_Asset.volume;
				return clip;
			}
		}
	}

	public static float ReturnAttenuation() {
		return 75;
	}
	
	public static AudioBus ReturnBusInstance() {
		return Player_Bus.instance;
	}

	public static string ReturnStateGroupName() {
		return string.Empty;
	}
	
	public static float ReturnFadeInTime() {
		return 2.0f;
	}
}
