/*
 * Plays one sound through an AudioSource it adds to its own GameObject, trying to start it as soon
 * as the component wakes. The clip, volume, pitch and loop flag come from E3_ScanPlayer_Asset. The
 * AudioBus that asset returns rescales volume and pitch through events, so the stored clip values
 * and the latest bus factors are multiplied wherever the source is set. When the asset reports a
 * state group, AudioWrapper state changes start a crossfade: a temporary copy of the source fades
 * out while the main source restarts with a fresh clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class E3_ScanPlayer : AudioEvent
{
	/// <summary>
	/// Each Awake overwrites this, so with several instances it refers to the most recently woken
	/// one.
	/// </summary>
	public static E3_ScanPlayer instance;
	public bool init;
	private AudioSource audioE3_ScanPlayer_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
    /// <summary>
    /// volume and pitch keep the clip's own values; busVolume and busPitch keep the latest bus
    /// factors, starting at 1 so an untouched bus leaves the clip values as they are.
    /// </summary>
    private float volume = 1f, busVolume = 1f, pitch = 1f, busPitch = 1f;
	
	public void Awake()
	{
		instance = this;
		audioE3_ScanPlayer_Asset = gameObject.AddComponent<AudioSource>();
		audioE3_ScanPlayer_Asset.maxDistance = E3_ScanPlayer_Asset.ReturnAttenuation();
        audioE3_ScanPlayer_Asset.rolloffMode = AudioRolloffMode.Custom;
        audioE3_ScanPlayer_Asset.spread = 20f;
        audioE3_ScanPlayer_Asset.playOnAwake = false;
        AudioBus bus = E3_ScanPlayer_Asset.ReturnBusInstance();
        bus.OnVolumeAdjustment += AdjustVolumeFromBus;
        bus.OnPitchAdjustment += AdjustPitchFromBus;
		
		// A non-empty group name from the asset is replaced by this class's own name, and that
		// fixed name is what StateUpdated compares incoming groups against.
		stateGroupName = E3_ScanPlayer_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E3_ScanPlayer";
			// PlayEvent below sets loop again from the clip info, so this value only lasts when
			// that clip name is "NULL".
			audioE3_ScanPlayer_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		
		init = true;
		// init is set first because PlayEvent does nothing while it is false.
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E3_ScanPlayer_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		// Removing a handler that was never added has no effect on a C# event, so this line
		// behaves the same whether or not Awake subscribed.
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo clipInfo = E3_ScanPlayer_Asset.ReturnClip();
			if(clipInfo.clipName != "NULL")
			{
				lastSavedState = clipInfo.initialStateName;
				audioE3_ScanPlayer_Asset.clip = Resources.Load ("SFX/" + clipInfo.clipName) as AudioClip;
                // Effective volume is clip volume times bus factor, e.g. 0.8 × 0.5 = 0.4; the
                // unscaled value is stored so later bus changes rescale from it.
                audioE3_ScanPlayer_Asset.volume = clipInfo.volume * busVolume;
                volume = clipInfo.volume;
                audioE3_ScanPlayer_Asset.pitch = clipInfo.pitch * busPitch;
                pitch = clipInfo.pitch;
				audioE3_ScanPlayer_Asset.loop = clipInfo.loop;
				audioE3_ScanPlayer_Asset.Play();
			}
		}
	}
	
	public void audioE3_ScanPlayer_Asset_Stop ()
	{
		if(audioE3_ScanPlayer_Asset != null)
		{
			audioE3_ScanPlayer_Asset.Stop();
		}
	}
	
	/// <summary>
	/// The caller must start this with StartCoroutine. Volume falls by deltaTime / speed each
	/// frame, so speed is the seconds needed to go from 1 to 0; from 0.6 with speed 2 that takes
	/// 1.2 seconds before Stop.
	/// </summary>
	public IEnumerator _audioE3_ScanPlayer_Asset_Stop(float speed)
	{
		   float startVol = audioE3_ScanPlayer_Asset.volume;
		   while(audioE3_ScanPlayer_Asset.volume != 0)
		   {
				startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
				audioE3_ScanPlayer_Asset.volume = startVol;
				yield return null;
			}
		audioE3_ScanPlayer_Asset.Stop();
	}
	
    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// WaitForSeconds counts scaled game time, so with a time scale of 0 the Play call is held
		// back.
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
    {
        if (audioE3_ScanPlayer_Asset != null) {
            // Pitch is the clip pitch times the bus factor, e.g. 1.2 × 0.5 = 0.6.
            audioE3_ScanPlayer_Asset.pitch = newPitch * pitch;
        } 
        busPitch = newPitch;
    }

    public void AdjustVolumeFromBus(float newVolume)
    {
        if(audioE3_ScanPlayer_Asset != null) {
            audioE3_ScanPlayer_Asset.volume = newVolume * volume;
        }
        busVolume = newVolume;
    }
	
	public void StateUpdated(string group, string state)
	{
		// Acts only for its own group and only on a real change, so a repeated notification of the
		// same state does not restart the crossfade.
		if(stateGroupName == group && lastSavedState != state)
		{
			// StartCoroutine runs each coroutine up to its first yield at once, so the fade-out
			// copy captures the old clip, position and volume before the fade-in coroutine
			// silences the source and swaps its clip; with these two calls swapped, the copy would
			// take the silenced new clip.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{	
	   float fadeTime = E3_ScanPlayer_Asset.ReturnFadeInTime();
	   // Only clip, playback position, volume and pitch are copied; distance, rolloff, spread and
	   // loop keep AudioSource defaults on this temporary source.
	   AudioSource source2 = gameObject.AddComponent<AudioSource>();
	   source2.clip = audioE3_ScanPlayer_Asset.clip;
	   source2.Play();
	   source2.time = audioE3_ScanPlayer_Asset.time;
	   source2.volume = audioE3_ScanPlayer_Asset.volume;
	   source2.pitch = audioE3_ScanPlayer_Asset.pitch;

	   float startTime = Time.realtimeSinceStartup;
	   float startVolume = source2.volume;
	   while(source2.volume > 0)
	   {
		// Real time ignores Time.timeScale, so the fade runs even while the game is paused. Lerp
		// clamps t at 1, so volume reaches 0 once fadeTime has passed: from 0.4 with fadeTime 2 it
		// is 0.2 after one second.
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		source2.volume = Mathf.Lerp(startVolume, 0f, t);
		yield return null;
	   }
	   Destroy (source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{	
	   WwiseClipInfo info = E3_ScanPlayer_Asset.ReturnClip();
	   // On a "NULL" clip the main source is muted and the base volume becomes 0, so later bus
	   // volume changes keep it silent.
	   if(info.clipName != "NULL")
	   {
	   volume = info.volume;
	   float fadeTime = E3_ScanPlayer_Asset.ReturnFadeInTime();
	   // The target uses the current bus factor: clip volume 1 with bus 0.5 gives 0.5, and halfway
	   // through fadeTime the source is at 0.25. Pitch is not taken from this clip info.
	   float targetVolume = volume * busVolume;
	   audioE3_ScanPlayer_Asset.volume = 0;
	   audioE3_ScanPlayer_Asset.clip = Resources.Load ("SFX/" + info.clipName) as AudioClip;
	   audioE3_ScanPlayer_Asset.Play();
	
	   float startTime = Time.realtimeSinceStartup;
	   while(audioE3_ScanPlayer_Asset.volume < targetVolume)
	   {
		float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
		audioE3_ScanPlayer_Asset.volume = Mathf.Lerp(0, targetVolume, t);
		yield return null;
	   }
	   // A target of 0 skips the ramp entirely and lands here directly.
	   audioE3_ScanPlayer_Asset.volume = targetVolume;
		}
		else
		{
			audioE3_ScanPlayer_Asset.volume = 0;
			volume = 0;
		}
	}

}
