/*
 * Drives the weapon-fire audio with one AudioSource that Awake builds from the settings of
 * Player_WeaponFire_Slow_Asset and plays right away. PlayEvent and the bus callbacks set the
 * source's volume and pitch to the clip value times the latest bus factor. State-change events for
 * this object start two coroutines together. One fades a short-lived duplicate of the current
 * sound out, and the other loads the clip the asset now returns and fades the main source in.
 */
using UnityEngine;
using System.Collections;

public class Player_WeaponFire : AudioEvent{

	public static Player_WeaponFire instance;
	public bool init = false;

	private AudioSource audioPlayer_WeaponFire_Slow_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

	private float volume = 1;
    private float busVolume = 1;
    private float pitch = 1;
    private float busPitch = 1;

	public void Awake(){
		instance = this;

		// Linear rolloff brings the sound to silence at the asset's attenuation distance.
		// playOnAwake is off so nothing sounds until PlayEvent assigns a clip.
		audioPlayer_WeaponFire_Slow_Asset = gameObject.AddComponent<AudioSource>();
		audioPlayer_WeaponFire_Slow_Asset.maxDistance = Player_WeaponFire_Slow_Asset.ReturnAttenuation();
		audioPlayer_WeaponFire_Slow_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioPlayer_WeaponFire_Slow_Asset.spread = 20;
		audioPlayer_WeaponFire_Slow_Asset.playOnAwake = false;

		AudioBus bus = Player_WeaponFire_Slow_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

        //add state listening to this
        stateGroupName = Player_WeaponFire_Slow_Asset.ReturnStateGroupName();

        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Player_WeaponFire";
            audioPlayer_WeaponFire_Slow_Asset.loop = true;
            AudioWrapper.OnStateChange += this.StateUpdated;
        }

		init = true;
		PlayEvent ();
	}

	/// <summary>
	/// Detaches the handlers so the bus and AudioWrapper stop calling into a destroyed component.
	/// Removing StateUpdated is harmless when Awake never added it, since removing an absent
	/// handler from a C# event does nothing.
	/// </summary>
	public void OnDestroy(){
		AudioBus bus = Player_WeaponFire_Slow_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	public override void PlayEvent() {
		if (init) {

        WwiseClipInfo info = Player_WeaponFire_Slow_Asset.ReturnClip();

        if (info.clipName != "NULL"){

            // Stores the clip info's starting state so StateUpdated ignores a change to the state
            // already playing.
            lastSavedState = info.initialStateName;
            audioPlayer_WeaponFire_Slow_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioPlayer_WeaponFire_Slow_Asset.volume = info.volume * busVolume;
            volume = info.volume;
            audioPlayer_WeaponFire_Slow_Asset.pitch = info.pitch * busPitch;
            pitch = info.pitch;
            audioPlayer_WeaponFire_Slow_Asset.loop = info.loop;
            audioPlayer_WeaponFire_Slow_Asset.Play();

        }
		}
	}

	public void audioPlayer_WeaponFire_Slow_Asset_Stop (){
		if (audioPlayer_WeaponFire_Slow_Asset != null)
		audioPlayer_WeaponFire_Slow_Asset.Stop ();
	}

	public IEnumerator _audioPlayer_WeaponFire_Slow_Asset_Stop (float speed){
		float startVol = audioPlayer_WeaponFire_Slow_Asset.volume;
		
		while (audioPlayer_WeaponFire_Slow_Asset.volume != 0){
		startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
		audioPlayer_WeaponFire_Slow_Asset.volume = startVol;
			yield return null;
		}
		
		audioPlayer_WeaponFire_Slow_Asset.Stop ();
		
	}

	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay){
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	/// <summary>
	/// The bus factor is stored even when the source is missing, so the next play still applies it.
	/// </summary>
	public void AdjustPitchFromBus (float newPitch){
		if (audioPlayer_WeaponFire_Slow_Asset != null)
		audioPlayer_WeaponFire_Slow_Asset.pitch = (newPitch * pitch);
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus (float newVolume){
		if (audioPlayer_WeaponFire_Slow_Asset != null)
		audioPlayer_WeaponFire_Slow_Asset.volume = (newVolume * volume);
		busVolume = newVolume;
	}

    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    /// <summary>
    /// source2 takes over the old sound: Play starts it, then time jumps it to the main source's
    /// position, so the fade-out continues the same audio rather than restarting it.
    /// </summary>
    private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Player_WeaponFire_Slow_Asset.ReturnFadeInTime();

        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioPlayer_WeaponFire_Slow_Asset.clip;
        source2.Play();
        source2.time = audioPlayer_WeaponFire_Slow_Asset.time;
        source2.volume = audioPlayer_WeaponFire_Slow_Asset.volume;
        source2.pitch = audioPlayer_WeaponFire_Slow_Asset.pitch;

        float startTime = Time.realtimeSinceStartup;

        float startVolume = source2.volume;

        while (source2.volume > 0)
        {
            // t is elapsed real time over fadeTime, and Mathf.Lerp clamps it to 0..1. With
            // fadeTime 2 and a start volume of 0.6, the volume is 0.3 after one second and 0 from
            // two seconds on, which ends the loop. realtimeSinceStartup keeps the fade going when
            // Time.timeScale is 0.
            var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        Destroy(source2);
    }

    private IEnumerator CreateNewStateAtSource1AndFadeIn()
    {
        WwiseClipInfo info = Player_WeaponFire_Slow_Asset.ReturnClip();

        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Player_WeaponFire_Slow_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;

            audioPlayer_WeaponFire_Slow_Asset.volume = 0.0f;
            audioPlayer_WeaponFire_Slow_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioPlayer_WeaponFire_Slow_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            while (audioPlayer_WeaponFire_Slow_Asset.volume < targetVolume)
            {
                var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioPlayer_WeaponFire_Slow_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
                yield return null;
            }

            audioPlayer_WeaponFire_Slow_Asset.volume = targetVolume;
        }
        else
        {
            audioPlayer_WeaponFire_Slow_Asset.volume = 0;
            volume = 0;
        }
    }
}
