/*
 * Chooses one of the three Player_MoveIntoCover clip assets at random and scales its volume by
 * this class's volume; the other methods return fixed settings on Player_Bus.
 */
using UnityEngine;
public class Player_MoveIntoCover_Asset {

	public Player_MoveIntoCover_Asset(){

	}
	public static float volume = 0.7079458f;
	public static WwiseClipInfo ReturnClip(){
		WwiseClipInfo returnedClip;

		// Integer Range(0,3) gives 0, 1 or 2, one per branch.
		int ran = UnityEngine.Random.Range(0,3);
		if (ran == 0 ){
			returnedClip = Player_MoveIntoCover_01_Asset.ReturnClip();
			// Leaf volume 1f times 0.7079458 gives 0.7079458; the leaf's own static volume is
			// unchanged.
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 1 ){
			returnedClip = Player_MoveIntoCover_02_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		if (ran == 2 ){
			returnedClip = Player_MoveIntoCover_03_Asset.ReturnClip();
			returnedClip.volume = returnedClip.volume * volume;
			return returnedClip;
		}
		returnedClip = Player_MoveIntoCover_01_Asset.ReturnClip();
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
