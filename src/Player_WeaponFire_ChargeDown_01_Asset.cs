/*
 * ReturnClip builds a new WwiseClipInfo for Player_WeaponFire_ChargeDown_01 on each call, with
 * pitch 1.0f and no state group; attenuation is 500 on Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class Player_WeaponFire_ChargeDown_01_Asset {

	public static bool loop = false;
	public Player_WeaponFire_ChargeDown_01_Asset(){

	}

	public static string clipName  = "Player_WeaponFire_ChargeDown_01";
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
		// This returns 500, while Player_WeaponFire_ChargeDown_Asset, which picks among these
		// clips, reports 75.
		return 500;
	}





	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}

}
