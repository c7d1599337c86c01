/*
 * Returns a new WwiseClipInfo for sfx_mc_foley_walk_06 on each call, with fixed settings:
 * attenuation 500, fade-in 2, an empty state group and Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class sfx_mc_foley_walk_06_Asset {

	/// <summary>
	/// Public and not readonly; setting it true makes later ReturnClip calls produce looping clips.
	/// </summary>
	public static bool loop = false;
	public sfx_mc_foley_walk_06_Asset(){

	}

	public static string clipName  = "sfx_mc_foley_walk_06";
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
