using UnityEngine;

/// <summary>
/// Chooses one of three skin-shift clips at random and scales its volume by this class's
/// multiplier. It reports its own attenuation of 30 and the NPC bus, not the 500 and master bus
/// that the three clip classes return.
/// </summary>
public class DomDroid_ShiftSkin_Asset  {
	
	public static float volume = 0.5011871504783630f;
	
	public static WwiseClipInfo ReturnClip() {
		// Random.Range with integers excludes 3, giving 0, 1 or 2 with equal odds.
		int chosenClip = UnityEngine.Random.Range(0, 3);
		

        if(chosenClip == 0) {
            WwiseClipInfo clipInfo = DomDroid_ShiftSkin_01_Asset.ReturnClip();
            // A clip volume of 1 times 0.5011871504783630 gives about 0.501; the product is stored
            // on the returned clip info.
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 1) {
            WwiseClipInfo clipInfo = DomDroid_ShiftSkin_02_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 2) {
            WwiseClipInfo clipInfo = DomDroid_ShiftSkin_03_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        } 
        else {
            WwiseClipInfo clipInfo = DomDroid_ShiftSkin_01_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }

	}
	
	public static float ReturnAttenuation() {
		return 30f;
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
