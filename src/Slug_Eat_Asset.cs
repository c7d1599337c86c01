/*
 * Chooses one of the five looping Slug_Eat variants at random and multiplies its volume of 1 by
 * 0.2511886, so every pick plays at 0.2511886, with attenuation 15 on NPC_Bus instead of the
 * variants' 500 and Master_Audio_Bus_Bus.
 */
using UnityEngine;

public class Slug_Eat_Asset {
	public static float volume = 0.2511886f;

	public static WwiseClipInfo ReturnClip (){
		// The maximum 5 is exclusive, so i runs from 0 to 4, one index for each variant below.
		int i = Random.Range(0, 5);
		if(i == 0){ WwiseClipInfo info = Slug_Eat_01_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 1){ WwiseClipInfo info = Slug_Eat_02_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 2){ WwiseClipInfo info = Slug_Eat_03_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 3){ WwiseClipInfo info = Slug_Eat_04_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 4){ WwiseClipInfo info = Slug_Eat_05_Asset.ReturnClip(); info.volume *= volume; return info; }
		WwiseClipInfo defaultinfo = Slug_Eat_01_Asset.ReturnClip(); defaultinfo.volume *= volume; return defaultinfo;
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
