using UnityEngine;

/// <summary>
/// Chooses one of three dirt-hit clips at random and scales its volume by this class's multiplier.
/// It reports attenuation 75 and the player bus, which differ from the 500 and master bus that each
/// of the three clip classes returns.
/// </summary>
public class Generic_WeaponHitDirt_Asset  {
	
	public static float volume = 0.5623413251903490f;
	
	public static WwiseClipInfo ReturnClip() {
		// Random.Range with integers excludes 3, giving 0, 1 or 2 with equal odds.
		int chosenClip = UnityEngine.Random.Range(0, 3);
		

        if(chosenClip == 0) {
            WwiseClipInfo clipInfo = Generic_WeaponHitDirt_01_Asset.ReturnClip();
            // A clip volume of 1 times 0.5623413251903490 gives about 0.562, written back onto the
            // returned clip info.
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 1) {
            WwiseClipInfo clipInfo = Generic_WeaponHitDirt_02_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }
        else if (chosenClip == 2) {
            WwiseClipInfo clipInfo = Generic_WeaponHitDirt_03_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        } 
        else {
            WwiseClipInfo clipInfo = Generic_WeaponHitDirt_01_Asset.ReturnClip();
            clipInfo.volume = clipInfo.volume * volume;
            return clipInfo;
        }

	}
	
	public static float ReturnAttenuation() {
		return 75f;
	}
	
	public static AudioBus ReturnBusInstance() {
		return Player_Bus.instance;
	}
	
	public static float ReturnFadeInTime() {
			return 2;
	}
	
	public static string ReturnStateGroupName() {
      return "";
   }

	

}
