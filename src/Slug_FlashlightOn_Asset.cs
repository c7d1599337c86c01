/*
 * Draws one of three Slug_FlashlightOn variants at random and multiplies its volume of 1 by
 * 0.7943282. It returns attenuation 30 on NPC_Bus, the largest value among these slug group
 * classes.
 */
using UnityEngine;

public class Slug_FlashlightOn_Asset {
	public static float volume = 0.7943282f;

	public static WwiseClipInfo ReturnClip (){
		// Integer Random.Range(0, 3) gives 0, 1 or 2, which matches the three branches below.
		int i = Random.Range(0, 3);
		if(i == 0){ WwiseClipInfo info = Slug_FlashlightOn_01_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 1){ WwiseClipInfo info = Slug_FlashlightOn_02_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 2){ WwiseClipInfo info = Slug_FlashlightOn_03_Asset.ReturnClip(); info.volume *= volume; return info; }
		WwiseClipInfo defaultinfo = Slug_FlashlightOn_01_Asset.ReturnClip(); defaultinfo.volume *= volume; return defaultinfo;
	}	

	public static float ReturnAttenuation (){
		return 30;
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
