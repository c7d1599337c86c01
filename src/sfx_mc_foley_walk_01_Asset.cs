/*
 * ReturnClip builds a new WwiseClipInfo for sfx_mc_foley_walk_01 on each call, at pitch 1.0f with
 * no state group; the other methods return constants.
 */
using UnityEngine;
public class sfx_mc_foley_walk_01_Asset {

	public static bool loop = false;
	public sfx_mc_foley_walk_01_Asset(){

	}

	public static string clipName  = "sfx_mc_foley_walk_01";
	/// <summary>
	/// Movement_Asset scales the returned clip by 0.01995262, leaving this field at 1f.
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
