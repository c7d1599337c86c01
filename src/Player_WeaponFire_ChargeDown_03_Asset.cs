/*
 * Returns a new WwiseClipInfo for Player_WeaponFire_ChargeDown_03 on each call, with constant
 * settings: attenuation 500, fade-in 2, an empty state group and Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class Player_WeaponFire_ChargeDown_03_Asset {

	public static bool loop = false;
	public Player_WeaponFire_ChargeDown_03_Asset(){

	}

	public static string clipName  = "Player_WeaponFire_ChargeDown_03";
	public static float volume = 1f;


	public static WwiseClipInfo ReturnClip(){
		// A new object per call means scaling by the container never touches the static volume
		// here.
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
