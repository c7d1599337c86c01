/*
 * Picks one of the two pounce-landing clips at random and scales its volume by this class's
 * multiplier. It reports attenuation 22.5 and the NPC bus rather than the clip classes' 500 and
 * master bus.
 */
using UnityEngine;

public class DomDroid_PounceLand_Asset  {
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip() {
		// The integer overload of Random.Range excludes 2, so only 0 or 1 comes back, each equally
		// likely.
		int chosenClip = UnityEngine.Random.Range(0, 2);
		

        if(chosenClip == 0) {
            WwiseClipInfo clipInfo = DomDroid_PounceLand_01_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 1) {
            WwiseClipInfo clipInfo = DomDroid_PounceLand_02_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        } 
        else {
            WwiseClipInfo clipInfo = DomDroid_PounceLand_01_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }

	}
	
	public static float ReturnAttenuation() {
		return 22.5f;
	}
	
	public static AudioBus ReturnBusInstance() {
		return NPC_Bus.instance;
	}
	
	public static float ReturnFadeInTime() {
			return 2;
	}
	
	public static string ReturnStateGroupName() {
      return "";
   }

	

}
