/*
 * Static settings for the clip sfx_mc_fs_wetcement_walk_04: loop false, volume 1, attenuation 500,
 * fade-in time 2 and Master_Audio_Bus_Bus. ReturnClip wraps clipName, volume and loop in a new
 * WwiseClipInfo on every call, so later edits to these fields apply.
 */
using UnityEngine;

public class sfx_mc_fs_wetcement_walk_04_Asset
{
public static bool loop = false;
public static string clipName = "sfx_mc_fs_wetcement_walk_04";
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
