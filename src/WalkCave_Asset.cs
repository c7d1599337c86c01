/*
 * Returns one of ten cave walking clips at random, scales its volume by this class's factor and
 * gives it a random pitch, so repeated steps vary. Walk_Asset calls it for the Dirt surface. It
 * reports attenuation 500, a 2-second fade and the player bus.
 */
using UnityEngine;

public class WalkCave_Asset {
	public static float volume = 1.0f;
	
	public static WwiseClipInfo ReturnClip() {
		// Integer Random.Range excludes 10, so random is 0 through 9. Each clip has a one-in-ten
		// chance per step, and the pick does not depend on the previous one.
		int random = Random.Range (0, 10);
    	if(random == 0) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_01_Asset.ReturnClip(); 
			// The volume here is leaf 1.0 × 1.0 = 1.0. Walk_Asset and Player_Footstep_Asset
			// multiply further, giving 0.1 for a player walk on Dirt.
			clip.volume *= WalkCave_Asset.volume;
			// The float overload of Random.Range includes both ends, so pitch lands anywhere from
			// 0.8958333 to 1.10416663. It replaces whatever pitch the leaf's WwiseClipInfo
			// carried, and a fresh value is drawn on every call.
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 1) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_02_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 2) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_03_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 3) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_04_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 4) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_05_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 5) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_06_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 6) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_07_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 7) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_08_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 8) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_09_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	} else if(random == 9) {
    		WwiseClipInfo clip = sfx_mc_fs_cave_walk_10_Asset.ReturnClip(); 
			clip.volume *= WalkCave_Asset.volume;
			clip.pitch = Random.Range(0.8958333f, 1.10416663f);
			return clip;
    	}
    	
    	WwiseClipInfo clip2 = sfx_mc_fs_cave_walk_01_Asset.ReturnClip(); 
		clip2.volume *= WalkCave_Asset.volume;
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
