/*
 * Returns one of ten hollow-metal walking clips at random, scales its volume by this class's
 * factor and assigns a random pitch to each step. Walk_Asset calls it for the Metal surface. It
 * reports attenuation 500, a 2-second fade and the player bus, while its members report the master
 * bus.
 */
using UnityEngine;

public class WalkMetal_Asset {
	public static float volume = 1.0f;
	
	public static WwiseClipInfo ReturnClip() {
		// Random.Range with ints never returns the upper bound, so random runs 0 through 9. Each
		// index maps to the leaf with the same number plus one, e.g. 4 picks walk_05.
		int random = Random.Range (0, 10);
    	if(random == 0) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_01_Asset.ReturnClip(); 
			// Multiplying a returned copy leaves the leaf's static volume alone. With both factors
			// at 1.0 the step stays at 1.0 until outer assets scale it, reaching 0.1 via
			// Player_Footstep_Asset.
			clip.volume *= WalkMetal_Asset.volume;
			// Float Random.Range is inclusive of both bounds. The pitch is drawn per call, so two
			// steps on the same clip usually sound at different pitches.
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 1) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_02_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 2) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_03_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 3) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_04_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 4) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_05_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 5) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_06_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 6) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_07_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 7) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_08_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 8) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_09_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 9) {
    		WwiseClipInfo clip = sfx_mc_fs_metal_hollow_walk_10_Asset.ReturnClip(); 
			clip.volume *= WalkMetal_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	}
    	
    	WwiseClipInfo clip2 = sfx_mc_fs_metal_hollow_walk_01_Asset.ReturnClip(); 
		clip2.volume *= WalkMetal_Asset.volume;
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
