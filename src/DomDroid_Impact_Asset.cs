/*
 * Chooses one of three impact clips at random and scales its volume by this class's multiplier. It
 * reports its own attenuation of 15 and the NPC bus, not the 500 and master bus that the three
 * clip classes return.
 */
using UnityEngine;

public class DomDroid_Impact_Asset  {
	
	public static float volume = 0.6309573444801930f;
	
	public static WwiseClipInfo ReturnClip() {
		// Random.Range with integers excludes 3, giving 0, 1 or 2 with equal odds.
		int chosenClip = UnityEngine.Random.Range(0, 3);
		

        if(chosenClip == 0) {
            WwiseClipInfo clipInfo = DomDroid_Impact_01_Asset.ReturnClip();
            // A clip volume of 1 times 0.6309573444801930 gives about 0.631.
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 1) {
            WwiseClipInfo clipInfo = DomDroid_Impact_02_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 2) {
            WwiseClipInfo clipInfo = DomDroid_Impact_03_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        } 
        else {
            WwiseClipInfo clipInfo = DomDroid_Impact_01_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }

	}
	
	public static float ReturnAttenuation() {
		return 15f;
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
