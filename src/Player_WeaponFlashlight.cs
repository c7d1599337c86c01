/*
 * Handles the flashlight sound. Awake attaches an AudioSource set up from
 * Player_WeaponActivateFlashlight_Asset, hooks it to that asset's bus and, when a state group
 * exists, to AudioWrapper state changes, then plays the current clip. Bus callbacks rescale the
 * running source from stored clip values, and PlayEvent reloads the clip from the asset. A state
 * change cross-fades between the old sound on a throwaway source and the new clip on the main one.
 * The Stop methods end playback either at once or through a timed fade.
 */
using UnityEngine;
using System.Collections;

public class Player_WeaponFlashlight : AudioEvent{

	public static Player_WeaponFlashlight instance;
	public bool init = false;

	private AudioSource audioPlayer_WeaponFlashlight_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

	private float volume = 1;
    private float busVolume = 1;
    private float pitch = 1;
    private float busPitch = 1;

	public void Awake(){
		instance = this;

		audioPlayer_WeaponFlashlight_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_WeaponFlashlight_Asset.maxDistance = Player_WeaponActivateFlashlight_Asset.ReturnAttenuation();
		audioPlayer_WeaponFlashlight_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioPlayer_WeaponFlashlight_Asset.spread = 20;
		audioPlayer_WeaponFlashlight_Asset.playOnAwake = false;

		// OnDestroy fetches the bus from the same asset to remove these two handlers.
		AudioBus bus = Player_WeaponActivateFlashlight_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

        //add state listening to this
        stateGroupName = Player_WeaponActivateFlashlight_Asset.ReturnStateGroupName();

        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Player_WeaponFlashlight";
            audioPlayer_WeaponFlashlight_Asset.loop = true;
            AudioWrapper.OnStateChange += this.StateUpdated;
        }

		init = true;
		PlayEvent ();
	}

	public void OnDestroy(){
		AudioBus bus = Player_WeaponActivateFlashlight_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	public override void PlayEvent() {
		if (init) {

        WwiseClipInfo info = Player_WeaponActivateFlashlight_Asset.ReturnClip();

        if (info.clipName != "NULL"){

            lastSavedState = info.initialStateName;
            // Resources.Load looks under a Resources folder at SFX/ plus the clip name, and the
            // as-cast leaves clip null when the loaded asset is not an AudioClip.
            audioPlayer_WeaponFlashlight_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioPlayer_WeaponFlashlight_Asset.volume = info.volume * busVolume;
            volume = info.volume;
            audioPlayer_WeaponFlashlight_Asset.pitch = info.pitch * busPitch;
            pitch = info.pitch;
            audioPlayer_WeaponFlashlight_Asset.loop = info.loop;
            audioPlayer_WeaponFlashlight_Asset.Play();

        }
		}
	}

	public void audioPlayer_WeaponActivateFlashlight_Asset_Stop (){
		if (audioPlayer_WeaponFlashlight_Asset != null)
		audioPlayer_WeaponFlashlight_Asset.Stop ();
	}

	/// <summary>
	/// Fades the main source to silence at a rate set by speed and then stops it. It must be run
	/// with StartCoroutine, and a speed of 4 takes a full-volume source to 0 in four seconds.
	/// </summary>
	public IEnumerator _audioPlayer_WeaponActivateFlashlight_Asset_Stop (float speed){
		float startVol = audioPlayer_WeaponFlashlight_Asset.volume;
		
		while (audioPlayer_WeaponFlashlight_Asset.volume != 0){
		startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
		audioPlayer_WeaponFlashlight_Asset.volume = startVol;
			yield return null;
		}
		
		audioPlayer_WeaponFlashlight_Asset.Stop ();
		
	}

	/// <summary>
	/// Waits delay seconds of scaled game time, then plays whatever source it was given, not
	/// necessarily this component's own.
	/// </summary>
	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay){
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	public void AdjustPitchFromBus (float newPitch){
		if (audioPlayer_WeaponFlashlight_Asset != null)
		audioPlayer_WeaponFlashlight_Asset.pitch = (newPitch * pitch);
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus (float newVolume){
		if (audioPlayer_WeaponFlashlight_Asset != null)
		audioPlayer_WeaponFlashlight_Asset.volume = (newVolume * volume);
		busVolume = newVolume;
	}

    public void StateUpdated(string group, string state)
    {
        // Only an event for this object's group with a state different from the last one starts a
        // cross-fade; repeated events for the current state do nothing.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Player_WeaponActivateFlashlight_Asset.ReturnFadeInTime();

        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioPlayer_WeaponFlashlight_Asset.clip;
        source2.Play();
        source2.time = audioPlayer_WeaponFlashlight_Asset.time;
        source2.volume = audioPlayer_WeaponFlashlight_Asset.volume;
        source2.pitch = audioPlayer_WeaponFlashlight_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;

        float startVolume = source2.volume;

        while (source2.volume > 0)
        {
            var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);
    }

    private IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = Player_WeaponActivateFlashlight_Asset.ReturnClip();

        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Player_WeaponActivateFlashlight_Asset.ReturnFadeInTime();
            // The target is the clip volume times the current bus factor, for example 0.5 × 0.8 =
            // 0.4. The loop raises the volume from 0 until it reaches the target, and a target of
            // 0 skips the loop.
            float targetVolume = volume * busVolume;

            audioPlayer_WeaponFlashlight_Asset.volume = 0.0f;
            audioPlayer_WeaponFlashlight_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioPlayer_WeaponFlashlight_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            while (audioPlayer_WeaponFlashlight_Asset.volume < targetVolume)
            {
                var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioPlayer_WeaponFlashlight_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
                yield return null;
            }

            audioPlayer_WeaponFlashlight_Asset.volume = targetVolume;
        }
        else
        {
            // With a "NULL" clip the main source keeps its old clip but silenced. A stored volume
            // of 0 keeps later bus changes at zero too.
            audioPlayer_WeaponFlashlight_Asset.volume = 0;
            volume = 0;
        }
    }
}
