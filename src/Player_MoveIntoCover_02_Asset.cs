/*
 * Supplies Player_MoveIntoCover_02 as a clip that by default does not loop, at pitch 1.0f, with
 * attenuation 75, fade-in 2 and Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class Player_MoveIntoCover_02_Asset {

	public static bool loop = false;
	public Player_MoveIntoCover_02_Asset(){

	}

	public static string clipName  = "Player_MoveIntoCover_02";
	public static float volume = 1f;


	public static WwiseClipInfo ReturnClip(){
		// A new object per call keeps the container's volume scaling off this class's static
		// volume.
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
