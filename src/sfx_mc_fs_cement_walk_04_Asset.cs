/*
 * Describes the cement footstep clip sfx_mc_fs_cement_walk_04, one of the five WalkCement_Asset
 * chooses from. ReturnClip packs clipName, volume and loop (false) into a new WwiseClipInfo. This
 * asset reports Master_Audio_Bus_Bus, while WalkCement_Asset reports Player_Bus.
 */
using UnityEngine;

public class sfx_mc_fs_cement_walk_04_Asset
{
public static bool loop = false;
public static string clipName = "sfx_mc_fs_cement_walk_04";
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
