/*
 * Plays the holster sound from Gun_Draw_In_Asset on an AudioSource that Awake adds to this
 * GameObject and starts immediately through PlayEvent. Clip volume and pitch are kept apart from
 * the bus factors, so either can change and the source is reset to their product. If the asset
 * names a state group, each new state from AudioWrapper hands the playing sound to a temporary
 * source that fades out. Meanwhile the main source loads and fades in the clip the asset now
 * returns.
 */
using UnityEngine;
using System.Collections;

public class Player_WeaponHolster : AudioEvent{

	public static Player_WeaponHolster instance;
	public bool init = false;

	private AudioSource audioGun_Draw_In_Asset;
    
    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

	/// <summary>
	/// Defaults of 1 mean a bus change arriving before any clip plays sets the source to the bus
	/// value itself.
	/// </summary>
	private float volume = 1;
    private float busVolume = 1;
    private float pitch = 1;
    private float busPitch = 1;

	public void Awake(){
		instance = this;

		audioGun_Draw_In_Asset = gameObject.AddComponent<AudioSource>();
		audioGun_Draw_In_Asset.maxDistance = Gun_Draw_In_Asset.ReturnAttenuation();
		audioGun_Draw_In_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioGun_Draw_In_Asset.spread = 20;
		audioGun_Draw_In_Asset.playOnAwake = false;

		AudioBus bus = Gun_Draw_In_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

        //add state listening to this
        stateGroupName = Gun_Draw_In_Asset.ReturnStateGroupName();

        // loop is set for state-driven use; a PlayEvent that finds a clip then assigns info.loop
        // over it.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Player_WeaponHolster";
            audioGun_Draw_In_Asset.loop = true;
            AudioWrapper.OnStateChange += this.StateUpdated;
        }

		init = true;
		PlayEvent ();
	}

	public void OnDestroy(){
		AudioBus bus = Gun_Draw_In_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	public override void PlayEvent() {
		if (init) {

        WwiseClipInfo info = Gun_Draw_In_Asset.ReturnClip();

        if (info.clipName != "NULL"){

			lastSavedState = info.initialStateName;
            audioGun_Draw_In_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioGun_Draw_In_Asset.volume = info.volume * busVolume;
            volume = info.volume;
            audioGun_Draw_In_Asset.pitch = info.pitch * busPitch;
            pitch = info.pitch;
            audioGun_Draw_In_Asset.loop = info.loop;
            audioGun_Draw_In_Asset.Play();

        }
		}
	}

	/// <summary>
	/// The null check covers calls made before Awake has created the source.
	/// </summary>
	public void audioGun_Draw_In_Asset_Stop (){
		if (audioGun_Draw_In_Asset != null)
		audioGun_Draw_In_Asset.Stop ();
	}

	public IEnumerator _audioGun_Draw_In_Asset_Stop (float speed){
		float startVol = audioGun_Draw_In_Asset.volume;
		
		// The exact != 0 test ends because MoveTowards returns 0 once the remaining volume is
		// within one step, and a source already at 0 stops at once.
		while (audioGun_Draw_In_Asset.volume != 0){
		startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
		audioGun_Draw_In_Asset.volume = startVol;
			yield return null;
		}
		
		audioGun_Draw_In_Asset.Stop ();
		
	}

	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay){
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	public void AdjustPitchFromBus (float newPitch){
		if (audioGun_Draw_In_Asset != null)
		audioGun_Draw_In_Asset.pitch = (newPitch * pitch);
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus (float newVolume){
		if (audioGun_Draw_In_Asset != null)
		audioGun_Draw_In_Asset.volume = (newVolume * volume);
		busVolume = newVolume;
	}

    public void StateUpdated(string group, string state)
    {
        if (stateGroupName == group && lastSavedState != state)
        {
            // Each state change adds one temporary AudioSource, removed by Destroy after its
            // fade-out reaches 0.
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Gun_Draw_In_Asset.ReturnFadeInTime();

        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioGun_Draw_In_Asset.clip;
        source2.Play();
        // Time is copied after Play so the duplicate resumes from the main source's playback
        // position. Volume and pitch are copied so it starts at the same level before the fade
        // begins.
        source2.time = audioGun_Draw_In_Asset.time;
        source2.volume = audioGun_Draw_In_Asset.volume;
        source2.pitch = audioGun_Draw_In_Asset.pitch;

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
        WwiseClipInfo info = Gun_Draw_In_Asset.ReturnClip();

        if (info.clipName != "NULL")
        {
            // Updates the stored clip volume so later bus changes scale the new clip; the stored
            // pitch keeps its previous value.
            volume = info.volume;
            float fadeTime = Gun_Draw_In_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;

            audioGun_Draw_In_Asset.volume = 0.0f;
            audioGun_Draw_In_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioGun_Draw_In_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            // Real time and the clamped Lerp give a linear ramp: with fadeTime 1.5, at 0.75 s the
            // source is at half the target.
            while (audioGun_Draw_In_Asset.volume < targetVolume)
            {
                var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioGun_Draw_In_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
                yield return null;
            }

            audioGun_Draw_In_Asset.volume = targetVolume;
        }
        else
        {
            audioGun_Draw_In_Asset.volume = 0;
            volume = 0;
        }
    }
}
