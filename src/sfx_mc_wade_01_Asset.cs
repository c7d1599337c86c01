/*
 * Settings for the clip sfx_mc_wade_01, with loop false, one of the five WalkDeepWater_Asset
 * picks. Each ReturnClip call builds a new WwiseClipInfo from clipName, volume and loop, and that
 * picker leaves the clip's pitch unchanged.
 */
using UnityEngine;

public class sfx_mc_wade_01_Asset
{
public static bool loop = false;
public static string clipName = "sfx_mc_wade_01";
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
