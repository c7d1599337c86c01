/*
 * Picks one of the two pounce-anticipation clips at random and scales its volume by this class's
 * multiplier. It reports its own attenuation of 22.5 and the NPC bus in place of the 500 and
 * master bus that the two clip classes return.
 */
using UnityEngine;

public class DomDroid_Anticipation_Asset  {
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip() {
		// The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1
		// with equal odds.
		int chosenClip = UnityEngine.Random.Range(0, 2);
		

        if(chosenClip == 0) {
            WwiseClipInfo clipInfo = DomDroid_PounceAnticipation_01_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 1) {
            WwiseClipInfo clipInfo = DomDroid_PounceAnticipation_02_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        } 
        else {
            WwiseClipInfo clipInfo = DomDroid_PounceAnticipation_01_Asset.ReturnClip();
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
