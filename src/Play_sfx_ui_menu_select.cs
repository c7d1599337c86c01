/*
 * Plays the sound described by sfx_ui_menu_select_Asset on an AudioSource that Awake adds to this
 * GameObject, then starts playback immediately. The asset's AudioBus reports volume and pitch
 * factors, which are stored and multiplied with the clip's own values. When the asset returns a
 * non-empty state group, AudioWrapper.OnStateChange is followed too. Each new state for this group
 * fades a copy of the current sound out on a temporary source while the main source fades the
 * newly returned clip in.
 */
using UnityEngine;
using System.Collections;

public class Play_sfx_ui_menu_select : AudioEvent 
{

	public static Play_sfx_ui_menu_select instance;
	public bool init = false;
	private AudioSource audiosfx_ui_menu_select_Asset;
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

    /// <summary>
    /// Clip levels stay separate from the bus factors; clip volume 0.5 with busVolume 0.6 sets the
    /// source to 0.3.
    /// </summary>
    private float volume = 1f;
	private float busVolume = 1f;
	private float pitch = 1f;
	private float busPitch = 1f;
	
	
	public void Awake()
	{	
		instance = this;
		audiosfx_ui_menu_select_Asset = gameObject.AddComponent<AudioSource>();
		audiosfx_ui_menu_select_Asset.maxDistance = sfx_ui_menu_select_Asset.ReturnAttenuation();
		audiosfx_ui_menu_select_Asset.rolloffMode = AudioRolloffMode.Custom;
		audiosfx_ui_menu_select_Asset.spread = 20f;
		audiosfx_ui_menu_select_Asset.playOnAwake = false;
		
		AudioBus bus = sfx_ui_menu_select_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		stateGroupName = sfx_ui_menu_select_Asset.ReturnStateGroupName();
		if (stateGroupName != string.Empty) 
		{
			// The asset's group name is swapped for this literal, and loop is forced on, though
			// PlayEvent next sets loop from the clip info when a clip exists.
			stateGroupName = "Play_sfx_ui_menu_select";
			audiosfx_ui_menu_select_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		// Must be true before this call, or PlayEvent returns without playing.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = sfx_ui_menu_select_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent()
	{
		if (init) 
		{
			// Clip info is read fresh on every call, and the clip is loaded from the Resources
			// folder under "SFX/".
			WwiseClipInfo clipInfo = sfx_ui_menu_select_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audiosfx_ui_menu_select_Asset.clip = (Resources.Load("SFX/" + clipInfo.clipName) as AudioClip);
				audiosfx_ui_menu_select_Asset.volume = clipInfo.volume * busVolume;
				volume = clipInfo.volume;
				audiosfx_ui_menu_select_Asset.pitch = clipInfo.pitch * busPitch;
				pitch = clipInfo.pitch;
				audiosfx_ui_menu_select_Asset.loop = clipInfo.loop;
				audiosfx_ui_menu_select_Asset.Play();
			}
		}
	}
	
		
	public void audiosfx_ui_menu_select_Asset_Stop()
	{
		if(audiosfx_ui_menu_select_Asset != null)
		{
			audiosfx_ui_menu_select_Asset.Stop();
		}
	}
	
	/// <summary>
	/// From volume 0.4 with speed 1, volume falls 1 per second of scaled time and reaches 0 after
	/// 0.4 seconds, then the source stops.
	/// </summary>
	public IEnumerator _audiosfx_ui_menu_select_Asset_Stop(float speed)
	{
		float startVol = audiosfx_ui_menu_select_Asset.volume;
		while (audiosfx_ui_menu_select_Asset.volume != 0f) 
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f/speed));
			audiosfx_ui_menu_select_Asset.volume = startVol;
			yield return null;
		}
		audiosfx_ui_menu_select_Asset.Stop();
	}
	

	/// <summary>
	/// Waits delay seconds of scaled time, then plays the source passed in.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audiosfx_ui_menu_select_Asset != null)
		{
			audiosfx_ui_menu_select_Asset.pitch = newPitch * pitch;
		}
        busPitch = newPitch;
	}
	
	/// <summary>
	/// A new bus factor rescales the live source from the stored clip volume, e.g. 0.25 × 0.8 =
	/// 0.2.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audiosfx_ui_menu_select_Asset != null)
		{
			audiosfx_ui_menu_select_Asset.volume = newVolume * volume;
		}
        busVolume = newVolume;
	}

    public void StateUpdated(string group, string state)
    {
		if(stateGroupName == group && lastSavedState != state)
		{
		  	// The fade-out routine starts first so it copies the old clip, position and volume
		  	// before the fade-in routine zeroes the volume and swaps the clip.
		  	StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());
            lastSavedState = state;
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{		
		float fadeTime = sfx_ui_menu_select_Asset.ReturnFadeInTime();
        AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audiosfx_ui_menu_select_Asset.clip;
		source2.Play();
		source2.time = audiosfx_ui_menu_select_Asset.time;
        source2.volume = audiosfx_ui_menu_select_Asset.volume;
        source2.pitch = audiosfx_ui_menu_select_Asset.pitch;
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
				
		// t is elapsed real time over fadeTime and Lerp clamps it at 1, so the copy is silent
		// after fadeTime and is then destroyed.
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0.0f, t);
			
			yield return null;
		}
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo clipInfo = sfx_ui_menu_select_Asset.ReturnClip();
		
		if(clipInfo.clipName != "NULL")
		{
		  	volume = clipInfo.volume;
			float fadeTime = sfx_ui_menu_select_Asset.ReturnFadeInTime();
			float targetVolume = volume * busVolume;
			audiosfx_ui_menu_select_Asset.volume = 0f;
			audiosfx_ui_menu_select_Asset.clip = (Resources.Load("SFX/" + clipInfo.clipName) as AudioClip);
			audiosfx_ui_menu_select_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;

			// A target of 0 skips this loop, and the line after it pins the exact target.
			while(audiosfx_ui_menu_select_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audiosfx_ui_menu_select_Asset.volume = Mathf.Lerp(0f, targetVolume, t);		
				yield return null;
			}
			audiosfx_ui_menu_select_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip, both the source and the stored clip volume become 0, so bus changes
			// keep it silent.
			audiosfx_ui_menu_select_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
