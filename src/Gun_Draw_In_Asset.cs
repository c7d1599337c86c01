/*
 * Chooses one of the three sfx_mc_gun_draw_in clip assets at random and multiplies its volume by
 * the static volume here, alongside fixed attenuation, fade-in, bus and state group values.
 */
using UnityEngine;
public class Gun_Draw_In_Asset {

	public Gun_Draw_In_Asset(){

	}
	public static float volume = 0.1f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;
		// Range(0,3) on integers yields 0, 1 or 2, matching the three branches.
		int ran = UnityEngine.Random.Range(0,3);
		if (ran == 0 ){
			returnedClip = sfx_mc_gun_draw_in_01_Asset.ReturnClip();
			// The child reports volume 1f, so the clip comes back at 1f * 0.1f = 0.1f.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = sfx_mc_gun_draw_in_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 2 ){
			returnedClip = sfx_mc_gun_draw_in_03_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = sfx_mc_gun_draw_in_01_Asset.ReturnClip();
		returnedClip.volume = returnedClip.volume * volume;
		return returnedClip;

	}


	public static float ReturnAttenuation()
	{
		return 75;
	}


	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}
	public static float ReturnFadeInTime(){return 2f;}
	public static string ReturnStateGroupName(){return string.Empty;}

}
