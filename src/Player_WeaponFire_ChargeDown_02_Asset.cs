/*
 * Supplies Player_WeaponFire_ChargeDown_02 as a fresh WwiseClipInfo per call that by default does
 * not loop, at pitch 1.0f, with fixed attenuation, fade-in and master bus values.
 */
using UnityEngine;
public class Player_WeaponFire_ChargeDown_02_Asset {

	public static bool loop = false;
	public Player_WeaponFire_ChargeDown_02_Asset(){

	}

	public static string clipName  = "Player_WeaponFire_ChargeDown_02";
	/// <summary>
	/// Public and writable; Player_WeaponFire_ChargeDown_Asset multiplies its 0.3162278 onto this
	/// value.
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
