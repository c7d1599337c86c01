/*
 * ReturnClip builds a new WwiseClipInfo for Player_CoverVault_01 on each call, with pitch 1.0f and
 * no state group; the other methods return fixed settings.
 */
using UnityEngine;
public class Player_CoverVault_01_Asset {

	/// <summary>
	/// Public and writable; setting it true makes later ReturnClip calls produce looping clips.
	/// </summary>
	public static bool loop = false;
	public Player_CoverVault_01_Asset(){

	}

	public static string clipName  = "Player_CoverVault_01";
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
		return 75;
	}





	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}

}
