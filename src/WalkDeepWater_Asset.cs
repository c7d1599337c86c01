/*
 * Picks one of five wade clips at random and scales the clip's volume by the static volume field.
 * Pitch is not touched, so every wade step keeps the pitch its clip asset built. Attenuation 500,
 * fade-in time 2 and Master_Audio_Bus_Bus are returned as fixed settings.
 */
using UnityEngine;
using System;

public class WalkDeepWater_Asset
{
public static float volume = 1f;
public static WwiseClipInfo ReturnClip (){
	WwiseClipInfo clip = new WwiseClipInfo();
	// variant is 0 to 4, so each wade clip has a one-in-five chance.
	int variant = UnityEngine.Random.Range(0,5);
	if(variant == 0){
		clip = sfx_mc_wade_01_Asset.ReturnClip();
		clip.volume *= volume;
		return clip;
	}
	else if(variant == 1){
		clip = sfx_mc_wade_02_Asset.ReturnClip();
		clip.volume *= volume;
		return clip;
	}
	else if(variant == 2){
		clip = sfx_mc_wade_03_Asset.ReturnClip();
		clip.volume *= volume;
		return clip;
	}
	else if(variant == 3){
		clip = sfx_mc_wade_04_Asset.ReturnClip();
		clip.volume *= volume;
		return clip;
	}
	else if(variant == 4){
		clip = sfx_mc_wade_05_Asset.ReturnClip();
		clip.volume *= volume;
		return clip;
	}
	clip = sfx_mc_wade_01_Asset.ReturnClip();
	clip.volume *= volume;
	return clip;
}
public static float ReturnAttenuation(){
	float attenuation = 500;
	return attenuation;
}
public static AudioBus ReturnBusInstance ( ){
	AudioBus audioBus =Master_Audio_Bus_Bus.instance;
	return audioBus;
}
public static float ReturnFadeInTime(){
	float fadeintime = 2;
	return fadeintime;
}
public static string ReturnStateGroupName(){
	string stateGroup = string.Empty;
	return stateGroup;
}
}
