/*
 * Plays grass footsteps by picking one of five grass clip assets at random, multiplying the clip's
 * volume by volume and setting a random pitch from 0.8958333 to 1.104167. The other methods return
 * constants that go with the clip: attenuation 500, fade-in time 2 and the Player_Bus instance.
 */
using UnityEngine;
using System;

public class WalkGrass_Asset
{
public static float volume = 1f;
public static WwiseClipInfo ReturnClip (){
	WwiseClipInfo clip = new WwiseClipInfo();
	// Range(int,int) stops below 5, so variants 0 to 4 have equal odds.
	int variant = UnityEngine.Random.Range(0,5);
	if(variant == 0){
		clip = sfx_mc_fs_grass_walk_01_Asset.ReturnClip();
		// volume is a public static, so setting it to 2 doubles every later grass step; a clip
		// volume of 0.5 becomes 1.
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 1){
		clip = sfx_mc_fs_grass_walk_02_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 2){
		clip = sfx_mc_fs_grass_walk_03_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 3){
		clip = sfx_mc_fs_grass_walk_04_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	else if(variant == 4){
		clip = sfx_mc_fs_grass_walk_05_Asset.ReturnClip();
		clip.volume *= volume;
		clip.pitch = UnityEngine.Random.Range(0.8958333f,1.104167f);
		return clip;
	}
	clip = sfx_mc_fs_grass_walk_01_Asset.ReturnClip();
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
