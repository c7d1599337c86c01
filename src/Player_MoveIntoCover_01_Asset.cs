/*
 * ReturnClip builds a new WwiseClipInfo for Player_MoveIntoCover_01 on every call, with pitch 1.0f
 * and an empty state group; the other methods return constants.
 */
using UnityEngine;
public class Player_MoveIntoCover_01_Asset {

	public static bool loop = false;
	public Player_MoveIntoCover_01_Asset(){

	}

	public static string clipName  = "Player_MoveIntoCover_01";
	/// <summary>
	/// Public and writable; the random container multiplies its own factor onto whatever this
	/// holds.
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
		return 75;
	}





	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}

}
