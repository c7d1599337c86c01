/*
 * Picks one of the three Player_WeaponFire_ChargeDown clip assets at random and scales its volume
 * by this class's volume; the other methods return fixed settings on Player_Bus.
 */
using UnityEngine;
public class Player_WeaponFire_ChargeDown_Asset {

	public Player_WeaponFire_ChargeDown_Asset(){

	}

	public static float volume = 0.3162278f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;

		// Range(0,3) on integers excludes 3, so ran is 0, 1 or 2.
		int ran = UnityEngine.Random.Range(0,3);
		if (ran == 0 ){
			returnedClip = Player_WeaponFire_ChargeDown_01_Asset.ReturnClip();
			// Leaf volume 1f times 0.3162278 gives 0.3162278.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = Player_WeaponFire_ChargeDown_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 2 ){
			returnedClip = Player_WeaponFire_ChargeDown_03_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = Player_WeaponFire_ChargeDown_01_Asset.ReturnClip();
		returnedClip.volume = returnedClip.volume * volume;
		return returnedClip;

	}


	/// <summary>
	/// This returns 75, although each ChargeDown leaf asset reports 500.
	/// </summary>
	public static float ReturnAttenuation()
	{
		return 75;
	}


	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
	public static float ReturnFadeInTime(){return 2f;}
	public static string ReturnStateGroupName(){return string.Empty;}

}
