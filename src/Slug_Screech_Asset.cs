/*
 * Picks one of four non-looping Slug_Screech variants at random and multiplies each one's volume
 * of 1 by 0.6309574. It returns attenuation 15 and NPC_Bus in place of the variants' 500 and
 * Master_Audio_Bus_Bus.
 */
using UnityEngine;

public class Slug_Screech_Asset {
	public static float volume = 0.6309574f;

	public static WwiseClipInfo ReturnClip (){
		// Unity excludes the integer maximum, so indices 0 to 3 come up and each variant has a
		// one-in-four chance.
		int i = Random.Range(0, 4);
		if(i == 0){ WwiseClipInfo info = Slug_Screech_01_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 1){ WwiseClipInfo info = Slug_Screech_02_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 2){ WwiseClipInfo info = Slug_Screech_03_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 3){ WwiseClipInfo info = Slug_Screech_04_Asset.ReturnClip(); info.volume *= volume; return info; }
		WwiseClipInfo defaultinfo = Slug_Screech_01_Asset.ReturnClip(); defaultinfo.volume *= volume; return defaultinfo;
	}	

	public static float ReturnAttenuation (){
		return 15;
	}
	public static AudioBus ReturnBusInstance (){
		return NPC_Bus.instance;
	}
	public static float ReturnFadeInTime (){
		return 2;
	}
	public static string ReturnStateGroupName (){
		return string.Empty;
	}	
}
