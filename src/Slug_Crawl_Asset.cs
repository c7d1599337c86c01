/*
 * Draws a random Slug_Idle variant and scales its volume by 0.5623413, with attenuation 15 on
 * NPC_Bus. Slug_Idle_01 starts at 0.3162278 and comes out near 0.178, while the other three give
 * 0.5623413.
 */
using UnityEngine;

public class Slug_Crawl_Asset {
	public static float volume = 0.5623413f;

	public static WwiseClipInfo ReturnClip (){
		// The upper bound 4 is exclusive for integers, so i runs from 0 to 3, one value for each
		// idle variant.
		int i = Random.Range(0, 4);
		if(i == 0){ WwiseClipInfo info = Slug_Idle_01_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 1){ WwiseClipInfo info = Slug_Idle_02_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 2){ WwiseClipInfo info = Slug_Idle_03_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 3){ WwiseClipInfo info = Slug_Idle_04_Asset.ReturnClip(); info.volume *= volume; return info; }
		WwiseClipInfo defaultinfo = Slug_Idle_01_Asset.ReturnClip(); defaultinfo.volume *= volume; return defaultinfo;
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
