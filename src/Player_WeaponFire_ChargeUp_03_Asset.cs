/*
 * Supplies Player_WeaponFire_ChargeUp_03 as a fresh WwiseClipInfo that by default does not loop,
 * at pitch 1.0f, with attenuation 500, fade-in 2 and Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class Player_WeaponFire_ChargeUp_03_Asset {

	public static bool loop = false;
	public Player_WeaponFire_ChargeUp_03_Asset(){

	}

	public static string clipName  = "Player_WeaponFire_ChargeUp_03";
	/// <summary>
	/// Public and writable, so a runtime change reaches every clip built afterwards.
	/// </summary>
	public static float volume = 1f;


	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip = new WwiseClipInfo(clipName, 
				volume,//volume 
				1.0f,//pitch 
				loop, 
				string.Empty);//strStateGroupState

	   return returnedClip;
	   }

	   public static string ReturnStateGroupName(){return string.Empty;}
	public static float ReturnFadeInTime(){return 2f;}

	public static float ReturnAttenuation()
	{
		return 500;
	}





	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}

}
