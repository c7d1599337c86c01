/*
 * Holds the settings for the single clip sfx_mc_fs_metal_hollow_walk_09: no loop, volume 1.0,
 * attenuation 500, a 2-second fade and the master bus. WalkMetal_Asset draws it when its random
 * index is 8.
 */
using UnityEngine;

public class sfx_mc_fs_metal_hollow_walk_09_Asset {
	public static bool loop = false;
	public static string clipName = "sfx_mc_fs_metal_hollow_walk_09";
	public static float volume = 1.0f;
	
	public static WwiseClipInfo ReturnClip() {
        return new WwiseClipInfo(clipName, volume, 1.0f, loop, string.Empty);
    }

    public static string ReturnStateGroupName() {
        return string.Empty;
    }

    public static float ReturnFadeInTime() {
    	return 2.0f;
    }

    public static float ReturnAttenuation() {
    	return 500;
    }

    public static AudioBus ReturnBusInstance() {
        return Master_Audio_Bus_Bus.instance;
    }
}
