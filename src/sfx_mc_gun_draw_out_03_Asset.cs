/*
 * Returns a newly built WwiseClipInfo for sfx_mc_gun_draw_out_03 with constant settings:
 * attenuation 500, fade-in 2, an empty state group and Master_Audio_Bus_Bus.
 */
using UnityEngine;
public class sfx_mc_gun_draw_out_03_Asset {

	public static bool loop = false;
	public sfx_mc_gun_draw_out_03_Asset(){

	}

	public static string clipName  = "sfx_mc_gun_draw_out_03";
	public static float volume = 1f;


	public static WwiseClipInfo ReturnClip(){
		// Each call creates a new object, so Gun_Draw_Out_Asset's volume scaling never accumulates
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
