/*
 * Returns one of five water footstep clips picked at random, with the clip's volume multiplied by
 * the static volume field. Pitch is drawn anew from 0.8958333 to 1.104167 on each call, so two
 * steps on the same clip still differ. The fixed settings returned with it are attenuation 500,
 * fade-in time 2 and Player_Bus, while the water clip assets report Master_Audio_Bus_Bus.
 */
using UnityEngine;
using System;

public class WalkWater_Asset
{
public static float volume = 1f;
public static WwiseClipInfo ReturnClip (){
	WwiseClipInfo clip = new WwiseClipInfo();
	// Range(int,int) excludes its upper bound, so variant is 0 to 4 and each of the five water clips
	// has a one-in-five chance.
	int variant = UnityEngine.Random.Range(0,5);
	if(variant == 0){
		clip = sfx_mc_fs_water_walk_01_Asset.ReturnClip();
		clip.volume *= volume;
		// Pitch is overwritten here, so any pitch the returned clip carried is replaced for every
		// water step.
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 1){
		clip = sfx_mc_fs_water_walk_02_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 2){
		clip = sfx_mc_fs_water_walk_03_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 3){
		clip = sfx_mc_fs_water_walk_04_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 4){
		clip = sfx_mc_fs_water_walk_05_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	clip = sfx_mc_fs_water_walk_01_Asset.ReturnClip();
	clip.volume *= volume;
	return clip;
}
public static float ReturnAttenuation(){
	float attenuation = 500;
	return attenuation;
}
public static AudioBus ReturnBusInstance ( ){
	AudioBus audioBus =Player_Bus.instance;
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
