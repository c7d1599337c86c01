/*
 * Supplies sfx_mc_foley_crouch_02 as a fresh WwiseClipInfo that by default does not loop, at pitch
 * 1.0f, plus constant attenuation, fade-in, state group and bus values.
 */
using UnityEngine;
public class sfx_mc_foley_crouch_02_Asset {

	public static bool loop = false;
	public sfx_mc_foley_crouch_02_Asset(){

	}

	public static string clipName  = "sfx_mc_foley_crouch_02";
	/// <summary>
	/// Crouch_Asset multiplies its 0.2818383 onto this, so the clip it returns carries 0.2818383
	/// while this field stays 1f.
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
