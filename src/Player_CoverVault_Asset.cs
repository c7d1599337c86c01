/*
 * Picks Player_CoverVault_01 or Player_CoverVault_02 at random and scales its volume by this
 * class's volume, returning fixed settings on Player_Bus.
 */
using UnityEngine;
public class Player_CoverVault_Asset {

	public Player_CoverVault_Asset(){

	}
	public static float volume = 0.3548134f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;

		// Range(0,2) excludes 2, so ran is 0 or 1 with even odds.
		int ran = UnityEngine.Random.Range(0,2);
		if (ran == 0 ){
			returnedClip = Player_CoverVault_01_Asset.ReturnClip();
			// 1f * 0.3548134 = 0.3548134 for the chosen variant.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = Player_CoverVault_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = Player_CoverVault_01_Asset.ReturnClip();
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
