/*
 * Picks one of the three sfx_mc_foley_crouch clip assets at random and scales its volume by this
 * class's volume; the other static methods return fixed playback values.
 */
using UnityEngine;
public class Crouch_Asset {

	public Crouch_Asset(){

	}
	public static float volume = 0.2818383f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;

		// Integer Random.Range excludes its upper bound, so ran is 0, 1 or 2, one per branch.
		int ran = UnityEngine.Random.Range(0,3);
		if (ran == 0 ){
			returnedClip = sfx_mc_foley_crouch_01_Asset.ReturnClip();
			// Child volume 1f times 0.2818383 gives 0.2818383; the child builds a new clip on each
			// call, so the scaling never compounds.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = sfx_mc_foley_crouch_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 2 ){
			returnedClip = sfx_mc_foley_crouch_03_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = sfx_mc_foley_crouch_01_Asset.ReturnClip();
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
