/*
 * Packs this clip's name and volume, pitch 1 and no looping into a new WwiseClipInfo on each call.
 */
using UnityEngine;

public class sfx_mc_wade_04_Asset
{
public static bool loop = false;
public static string clipName = "sfx_mc_wade_04";
public static float volume = 1f;
public static WwiseClipInfo ReturnClip (){
	WwiseClipInfo clip = new WwiseClipInfo(clipName,volume,1,loop,string.Empty);
	return clip;
}
}
