/*
 * Holds the settings for the single clip sfx_mc_fs_carpet_walk_05 that WalkCarpet_Asset can pick,
 * with loop false. ReturnClip builds a new WwiseClipInfo from clipName, volume and loop on each
 * call, so changed static fields show up from the next call.
 */
using UnityEngine;

public class sfx_mc_fs_carpet_walk_05_Asset
{
public static bool loop = false;
public static string clipName = "sfx_mc_fs_carpet_walk_05";
public static float volume = 1f;
public static WwiseClipInfo ReturnClip (){
	WwiseClipInfo clip = new WwiseClipInfo(clipName,volume,1,loop,string.Empty);
	return clip;
}
public static string ReturnStateGroupName(){
	string stateGroup = string.Empty;
	return stateGroup;
}
public static float ReturnFadeInTime(){
	float fadeintime = 2;
	return fadeintime;
}
public static float ReturnAttenuation(){
	float attenuation = 500;
	return attenuation;
}
public static AudioBus ReturnBusInstance ( ){
	AudioBus audioBus =Master_Audio_Bus_Bus.instance;
	return audioBus;
}
}
