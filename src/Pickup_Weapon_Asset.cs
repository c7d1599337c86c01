/*
 * Returns a random one of the three sfx_mc_foley_pickup_weapon clip assets with its volume
 * multiplied by this class's volume, together with fixed attenuation, fade-in, bus and state group
 * values.
 */
using UnityEngine;
public class Pickup_Weapon_Asset {

	/// <summary>
	/// Holds no state; every member is static, so no instance is needed.
	/// </summary>
	public Pickup_Weapon_Asset(){

	}

	public static float volume = 0.6309574f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;

		int ran = UnityEngine.Random.Range(0,3);
		if (ran == 0 ){
			returnedClip = sfx_mc_foley_pickup_weapon_01_Asset.ReturnClip();
			// 1f from the child times 0.6309574 gives 0.6309574 on the returned clip.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = sfx_mc_foley_pickup_weapon_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 2 ){
			returnedClip = sfx_mc_foley_pickup_weapon_03_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = sfx_mc_foley_pickup_weapon_01_Asset.ReturnClip();
		returnedClip.volume = returnedClip.volume * volume;
		return returnedClip;

	}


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
