/*
 * Returns one of the two take-down clips at random, with its volume scaled by 0.794328213. It
 * reports attenuation 30 and the player bus, which differ from its members' 500 and master bus.
 */
using UnityEngine;

public class Player_TakeDownRip_Asset {
	public static float volume = 0.794328213f;
	
	public static WwiseClipInfo ReturnClip() {
		// Range(0, 2) excludes 2, so random is 0 or 1 with equal odds. The member volume of 1.0
		// becomes 0.794328213.
		int random = Random.Range (0, 2);
    	if(random == 0) {
    		WwiseClipInfo clip = Player_TakeDownRip_01_Asset.ReturnClip(); 
			clip.volume *= Player_TakeDownRip_Asset.volume;
			return clip;
    	} else if(random == 1) {
    		WwiseClipInfo clip = Player_TakeDownRip_02_Asset.ReturnClip(); 
			clip.volume *= Player_TakeDownRip_Asset.volume;
			return clip;
    	}
    	
    	WwiseClipInfo clip2 = Player_TakeDownRip_01_Asset.ReturnClip(); 
		clip2.volume *= Player_TakeDownRip_Asset.volume;
		return clip2;
	}

	public static float ReturnAttenuation() {
        return 30;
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
