/*
 * Supplies sfx_mc_foley_walk_02 as a fresh WwiseClipInfo that by default does not loop, at pitch
 * 1.0f, with attenuation 500, fade-in 2 and Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class sfx_mc_foley_walk_02_Asset {

	/// <summary>
	/// Public and writable; setting it true makes later ReturnClip calls produce looping clips.
	/// </summary>
	public static bool loop = false;
	public sfx_mc_foley_walk_02_Asset(){

	}

	public static string clipName  = "sfx_mc_foley_walk_02";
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
