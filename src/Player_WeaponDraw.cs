/*
 * Plays the weapon-draw sound through one AudioSource that Awake creates, configures from
 * Gun_Draw_Out_Asset and starts at once via PlayEvent. Bus events rescale the source by
 * multiplying the clip's own volume and pitch with the latest bus factors. Both parts are kept in
 * fields so later plays reuse them. When the asset reports a state group, each state change
 * cross-fades: a temporary copy of the source fades out while the main source restarts with a
 * freshly looked-up clip and fades in.
 */
using UnityEngine;
using System.Collections;

public class Player_WeaponDraw : AudioEvent{

	/// <summary>
	/// Set in each Awake, so with several instances it refers to the one that woke last.
	/// </summary>
	public static Player_WeaponDraw instance;
	public bool init = false;

	private AudioSource audioGun_Draw_Out_Asset;

    public string stateGroupName = string.Empty;
    public string lastSavedState = string.Empty;

	/// <summary>
	/// volume and pitch hold the clip's own values from the last clip info, and busVolume and
	/// busPitch hold the latest bus factors. The source gets their products: a clip volume of 0.8
	/// on a 0.5 bus plays at 0.4.
	/// </summary>
	private float volume = 1;
    private float busVolume = 1;
    private float pitch = 1;
    private float busPitch = 1;

	public void Awake(){
		instance = this;

		audioGun_Draw_Out_Asset = gameObject.AddComponent<AudioSource>();
		audioGun_Draw_Out_Asset.maxDistance = Gun_Draw_Out_Asset.ReturnAttenuation();
		audioGun_Draw_Out_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioGun_Draw_Out_Asset.spread = 20;
		audioGun_Draw_Out_Asset.playOnAwake = false;

		AudioBus bus = Gun_Draw_Out_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += AdjustVolumeFromBus;
		bus.OnPitchAdjustment += AdjustPitchFromBus;

        //add state listening to this
        stateGroupName = Gun_Draw_Out_Asset.ReturnStateGroupName();

        // A non-empty group from the asset is replaced by the fixed string "Player_WeaponDraw", so
        // StateUpdated reacts only to events carrying that group name.
        if (stateGroupName != string.Empty)
        {
            stateGroupName = "Player_WeaponDraw";
            audioGun_Draw_Out_Asset.loop = true;
            AudioWrapper.OnStateChange += this.StateUpdated;
        }

		// init must be true before PlayEvent runs, because PlayEvent does nothing while it is
		// false.
		init = true;
		PlayEvent ();
	}

	public void OnDestroy(){
		AudioBus bus = Gun_Draw_Out_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		bus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= this.StateUpdated;
	}
	
	public override void PlayEvent() {
		if (init) {

        WwiseClipInfo info = Gun_Draw_Out_Asset.ReturnClip();

        // A clip name of "NULL" skips playback and leaves the source and lastSavedState as they
        // were.
        if (info.clipName != "NULL"){

            lastSavedState = info.initialStateName;
            audioGun_Draw_Out_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioGun_Draw_Out_Asset.volume = info.volume * busVolume;
            volume = info.volume;
            audioGun_Draw_Out_Asset.pitch = info.pitch * busPitch;
            pitch = info.pitch;
            audioGun_Draw_Out_Asset.loop = info.loop;
            audioGun_Draw_Out_Asset.Play();

        }
		}
	}

	public void audioGun_Draw_Out_Asset_Stop (){
		if (audioGun_Draw_Out_Asset != null)
		audioGun_Draw_Out_Asset.Stop ();
	}

	public IEnumerator _audioGun_Draw_Out_Asset_Stop (float speed){
		float startVol = audioGun_Draw_Out_Asset.volume;
		
		while (audioGun_Draw_Out_Asset.volume != 0){
		// Moves 1/speed volume units per second, so a source at 1.0 reaches 0 after speed seconds;
		// with speed 2 at 60 fps that is about 0.0083 per frame. MoveTowards lands exactly on 0,
		// which ends the loop.
		startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1/speed));
		audioGun_Draw_Out_Asset.volume = startVol;
			yield return null;
		}
		
		audioGun_Draw_Out_Asset.Stop ();
		
	}

	public IEnumerator PlaySourceOnDelay (AudioSource s, float delay){
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	public void AdjustPitchFromBus (float newPitch){
		if (audioGun_Draw_Out_Asset != null)
		audioGun_Draw_Out_Asset.pitch = (newPitch * pitch);
		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus (float newVolume){
		if (audioGun_Draw_Out_Asset != null)
		audioGun_Draw_Out_Asset.volume = (newVolume * volume);
		busVolume = newVolume;
	}

    public void StateUpdated(string group, string state)
    {
        // Each coroutine runs synchronously up to its first yield, so the first copies the old
        // clip, position and volume into a temporary source before the second replaces the clip
        // and zeroes the volume.
        if (stateGroupName == group && lastSavedState != state)
        {
            StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
            StartCoroutine(CreateNewStateAtSource1AndFadeIn());

            lastSavedState = state;
        }
    }

    private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
    {
        float fadeTime = Gun_Draw_Out_Asset.ReturnFadeInTime();

        AudioSource source2 = gameObject.AddComponent<AudioSource>();
        source2.clip = audioGun_Draw_Out_Asset.clip;
        source2.Play();
        source2.time = audioGun_Draw_Out_Asset.time;
        source2.volume = audioGun_Draw_Out_Asset.volume;
        source2.pitch = audioGun_Draw_Out_Asset.pitch;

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
        WwiseClipInfo info = Gun_Draw_Out_Asset.ReturnClip();

        if (info.clipName != "NULL")
        {
            volume = info.volume;
            float fadeTime = Gun_Draw_Out_Asset.ReturnFadeInTime();
            float targetVolume = volume * busVolume;

            // Starting the new clip at volume 0 lets the loop below raise it from silence.
            audioGun_Draw_Out_Asset.volume = 0.0f;
            audioGun_Draw_Out_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
            audioGun_Draw_Out_Asset.Play();

            float startTime = Time.realtimeSinceStartup;

            while (audioGun_Draw_Out_Asset.volume < targetVolume)
            {
                var t = (Time.realtimeSinceStartup - startTime) / fadeTime;
                audioGun_Draw_Out_Asset.volume = Mathf.Lerp(0.0f, targetVolume, t);
                yield return null;
            }

            audioGun_Draw_Out_Asset.volume = targetVolume;
        }
        else
        {
            audioGun_Draw_Out_Asset.volume = 0;
            volume = 0;
        }
    }
}
