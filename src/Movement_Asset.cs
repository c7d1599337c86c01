/*
 * Chooses one of the six sfx_mc_foley_walk clip assets at random and scales its volume by this
 * class's volume, so repeated calls vary among six clips; the other methods return fixed playback
 * values.
 */
using UnityEngine;
public class Movement_Asset {

	public Movement_Asset(){

	}
	public static float volume = 0.01995262f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;

		// Range(0,6) excludes 6, giving six equally likely values from 0 to 5, one per branch
		// below.
		int ran = UnityEngine.Random.Range(0,6);
		if (ran == 0 ){
			returnedClip = sfx_mc_foley_walk_01_Asset.ReturnClip();
			// 1f * 0.01995262 = 0.01995262, the smallest factor among the containers here.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = sfx_mc_foley_walk_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 2 ){
			returnedClip = sfx_mc_foley_walk_03_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 3 ){
			returnedClip = sfx_mc_foley_walk_04_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 4 ){
			returnedClip = sfx_mc_foley_walk_05_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 5 ){
			returnedClip = sfx_mc_foley_walk_06_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = sfx_mc_foley_walk_01_Asset.ReturnClip();
		returnedClip.volume = returnedClip.volume * volume;
		return returnedClip;

	}


	/// <summary>
	/// Returns 75, unlike the 500 that each sfx_mc_foley_walk leaf asset reports.
	/// </summary>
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
