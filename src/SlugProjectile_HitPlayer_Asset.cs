/*
 * Picks one of four SlugProjectile_HitPlayer variants at random and multiplies the new clip's
 * volume by this class's volume, so 1 × 1 leaves it at 1. Attenuation 22.5 and NPC_Bus differ from
 * the variants' own values.
 */
using UnityEngine;

public class SlugProjectile_HitPlayer_Asset {
	public static float volume = 1;

	public static WwiseClipInfo ReturnClip (){
		// Unity's integer Random.Range excludes the maximum, so i runs from 0 to 3 and each
		// variant has an equal chance.
		int i = Random.Range(0, 4);
		if(i == 0){ WwiseClipInfo info = SlugProjectile_HitPlayer_01_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 1){ WwiseClipInfo info = SlugProjectile_HitPlayer_02_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 2){ WwiseClipInfo info = SlugProjectile_HitPlayer_03_Asset.ReturnClip(); info.volume *= volume; return info; }
		if(i == 3){ WwiseClipInfo info = SlugProjectile_HitPlayer_04_Asset.ReturnClip(); info.volume *= volume; return info; }
		WwiseClipInfo defaultinfo = SlugProjectile_HitPlayer_01_Asset.ReturnClip(); defaultinfo.volume *= volume; return defaultinfo;
	}	

	public static float ReturnAttenuation (){
		return 22.5f;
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
