/*
 * Chooses a wet moss footstep from five clip assets at random, applies the static volume as a
 * multiplier and gives each step a random pitch between 0.8958333 and 1.104167. ReturnAttenuation,
 * ReturnFadeInTime and ReturnBusInstance return fixed values (500, 2 and Master_Audio_Bus_Bus)
 * whatever clip was chosen.
 */
using UnityEngine;
using System;

public class WalkWetMoss_Asset
{
public static float volume = 1f;
public static WwiseClipInfo ReturnClip (){
	WwiseClipInfo clip = new WwiseClipInfo();
	// Range(int,int) excludes 5, so variant is 0 to 4 and each of the five wet moss clips has a
	// one-in-five chance.
	int variant = UnityEngine.Random.Range(0,5);
	if(variant == 0){
		clip = sfx_mc_fs_wetmoss_walk_01_Asset.ReturnClip();
		// The multiply works on the fresh WwiseClipInfo from ReturnClip, so the asset's static
		// volume stays as it was; with volume 0.5, a clip volume of 1 comes back as 0.5.
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 1){
		clip = sfx_mc_fs_wetmoss_walk_02_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 2){
		clip = sfx_mc_fs_wetmoss_walk_03_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 3){
		clip = sfx_mc_fs_wetmoss_walk_04_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 4){
		clip = sfx_mc_fs_wetmoss_walk_05_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	clip = sfx_mc_fs_wetmoss_walk_01_Asset.ReturnClip();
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
