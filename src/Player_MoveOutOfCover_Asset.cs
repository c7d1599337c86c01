/*
 * Picks one of the three Player_MoveOutOfCover clips at random on each call and scales its volume
 * by this group's factor. It reports the player bus instead of the master bus that its members
 * use.
 */
using UnityEngine;

public class Player_MoveOutOfCover_Asset {
	public static float volume = 0.707945829f;
	
	public static WwiseClipInfo ReturnClip() {
		// Integer Random.Range excludes its upper bound, so random is 0, 1 or 2, each equally
		// likely.
		int random = Random.Range (0, 3);
    	if(random == 0) {
    		WwiseClipInfo clip = Player_MoveOutOfCover_01_Asset.ReturnClip(); 
			// With a member volume of 1.0, the result is 1.0 × 0.707945829 = 0.707945829. The
			// static field itself is not changed.
			clip.volume *= Player_MoveOutOfCover_Asset.volume;
			return clip;
    	} else if(random == 1) {
    		WwiseClipInfo clip = Player_MoveOutOfCover_02_Asset.ReturnClip(); 
			clip.volume *= Player_MoveOutOfCover_Asset.volume;
			return clip;
    	} else if(random == 2) {
    		WwiseClipInfo clip = Player_MoveOutOfCover_03_Asset.ReturnClip(); 
			clip.volume *= Player_MoveOutOfCover_Asset.volume;
			return clip;
    	}
    	
    	WwiseClipInfo clip2 = Player_MoveOutOfCover_01_Asset.ReturnClip(); 
		clip2.volume *= Player_MoveOutOfCover_Asset.volume;
		return clip2;
	}

	public static float ReturnAttenuation() {
        return 75;
    }

    public static AudioBus ReturnBusInstance() {
        return Player_Bus.instance;
    }

    public static float ReturnFadeInTime() {
    	return 2.0f;
    }

    public static string ReturnStateGroupName() {
        return string.Empty;
    }
}
