/*
 * Returns one of five wet-cement walking clips at random, with volume scaling and a random pitch.
 * Walk_Asset calls it for CementWet and also in its default case before renaming the clip.
 */
using UnityEngine;

public class WalkWetCement_Asset {
	public static float volume = 1.0f;
	
	public static WwiseClipInfo ReturnClip() {
		// Range(0, 5) yields 0 to 4, one-in-five per clip; index 0 gives walk_01.
		int random = Random.Range (0, 5);
    	if(random == 0) {
    		WwiseClipInfo clip = sfx_mc_fs_wetcement_walk_01_Asset.ReturnClip(); 
			clip.volume *= WalkWetCement_Asset.volume;
			// The float Random.Range includes both ends; the pitch is redrawn for every step.
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 1) {
    		WwiseClipInfo clip = sfx_mc_fs_wetcement_walk_02_Asset.ReturnClip(); 
			clip.volume *= WalkWetCement_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 2) {
    		WwiseClipInfo clip = sfx_mc_fs_wetcement_walk_03_Asset.ReturnClip(); 
			clip.volume *= WalkWetCement_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 3) {
    		WwiseClipInfo clip = sfx_mc_fs_wetcement_walk_04_Asset.ReturnClip(); 
			clip.volume *= WalkWetCement_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 4) {
    		WwiseClipInfo clip = sfx_mc_fs_wetcement_walk_05_Asset.ReturnClip(); 
			clip.volume *= WalkWetCement_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	}
    	
    	WwiseClipInfo clip2 = sfx_mc_fs_wetcement_walk_01_Asset.ReturnClip(); 
		clip2.volume *= WalkWetCement_Asset.volume;
		return clip2;
	}

	public static float ReturnAttenuation() {
        return 500;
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
