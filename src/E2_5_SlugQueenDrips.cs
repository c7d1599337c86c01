/*
 * Plays the slug queen drip sound on an AudioSource added to this GameObject, with clip, volume,
 * pitch and looping read from E2_5_SlugQueenDrips_Asset. Awake creates the source, subscribes to
 * the asset's bus and, if the asset names a state group, to AudioWrapper state changes, then
 * starts the sound through PlayEvent. Base values from the clip and the last bus values are kept
 * apart and multiplied whenever either changes. On a new state, the current sound moves to a
 * temporary source that fades out while the main source fades in the clip the asset now returns.
 */
using UnityEngine;
using System.Collections;

public class E2_5_SlugQueenDrips : AudioEvent 
{
	/// <summary>
	/// Overwritten by each Awake, so it refers to the most recently woken instance.
	/// </summary>
	public static E2_5_SlugQueenDrips instance;
		
	public bool init;
	
	private AudioSource audioE2_5_SlugQueenDrips_Asset;
	
	public string stateGroupName = string.Empty;
	
	
	/// <summary>
	/// Compared in StateUpdated so that repeating the current state starts no cross-fade.
	/// </summary>
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		
		// Added at runtime so each instance owns its source; playOnAwake is off because PlayEvent
		// starts it once a clip is set.
		this.audioE2_5_SlugQueenDrips_Asset = this.gameObject.AddComponent<AudioSource>();
		this.audioE2_5_SlugQueenDrips_Asset.maxDistance = E2_5_SlugQueenDrips_Asset.ReturnAttenuation();
		this.audioE2_5_SlugQueenDrips_Asset.rolloffMode = AudioRolloffMode.Custom;
		this.audioE2_5_SlugQueenDrips_Asset.spread = 20f;
		this.audioE2_5_SlugQueenDrips_Asset.playOnAwake = false;

		AudioBus bus = E2_5_SlugQueenDrips_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		this.stateGroupName = E2_5_SlugQueenDrips_Asset.ReturnStateGroupName();
		
		// A non-empty group from the asset is replaced by the class name, and only then is the
		// state handler attached.
		if(stateGroupName != string.Empty)
		{       
			this.stateGroupName = "E2_5_SlugQueenDrips";
			this.audioE2_5_SlugQueenDrips_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		init = true;
		// PlayEvent checks init, so it has to follow the assignment above.
		PlayEvent();
	}
	
	public void OnDestroy()
	{
		AudioBus bus = E2_5_SlugQueenDrips_Asset.ReturnBusInstance();
		// Fresh delegate instances still remove the earlier ones, since delegates compare by
		// target and method.
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo info = E2_5_SlugQueenDrips_Asset.ReturnClip();
			
			// With "NULL" nothing is loaded or played and lastSavedState stays as it was.
			if (info.clipName != "NULL")
			{
				this.lastSavedState = info.initialStateName;
				this.audioE2_5_SlugQueenDrips_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// Applied volume is the clip volume times the bus factor; the base goes into
				// volume so bus changes can reapply it.
				this.audioE2_5_SlugQueenDrips_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				this.audioE2_5_SlugQueenDrips_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_5_SlugQueenDrips_Asset.loop = info.loop;
				this.audioE2_5_SlugQueenDrips_Asset.Play();
			}
		}
	}
	
	
	
	public void audioE2_5_SlugQueenDrips_Asset_Stop()
	{
		if(this.audioE2_5_SlugQueenDrips_Asset != null)
		{
			this.audioE2_5_SlugQueenDrips_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_5_SlugQueenDrips_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_SlugQueenDrips_Asset.volume;
		// The loop tests the source's volume while startVol tracks the fade; MoveTowards stops
		// exactly at 0, so the loop ends and the source stops.
		while(audioE2_5_SlugQueenDrips_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f/speed));
			audioE2_5_SlugQueenDrips_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenDrips_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		// WaitForSeconds counts scaled time, so the delay stretches or pauses with Time.timeScale.
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(this.audioE2_5_SlugQueenDrips_Asset != null)
		{
			// Example: base pitch 1.0 and bus pitch 0.9 give 0.9; busPitch is kept for the next
			// PlayEvent.
			this.audioE2_5_SlugQueenDrips_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(this.audioE2_5_SlugQueenDrips_Asset != null)
		{
			this.audioE2_5_SlugQueenDrips_Asset.volume = newVolume * volume;
		}
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(this.stateGroupName == group && this.lastSavedState != state)
		{
			// Both coroutines run side by side: the old sound fades out on a copy while the main
			// source fades the new clip in.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_SlugQueenDrips_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = this.audioE2_5_SlugQueenDrips_Asset.clip;
		source2.Play();
		// Time is set after Play so the copy resumes where the main source was.
		source2.time = this.audioE2_5_SlugQueenDrips_Asset.time;
		source2.volume = this.audioE2_5_SlugQueenDrips_Asset.volume;
		source2.pitch = this.audioE2_5_SlugQueenDrips_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            // t grows with unscaled real time and Lerp clamps it at 1; with fadeTime 4, 3 s in
            // leaves a quarter of startVolume.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_SlugQueenDrips_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			this.volume = info.volume;
			float fadeTime = E2_5_SlugQueenDrips_Asset.ReturnFadeInTime();
			// Target is the new clip's base volume times the bus factor, e.g. 1.0 * 0.7 = 0.7.
			float targetVolume = this.volume * busVolume;
			this.audioE2_5_SlugQueenDrips_Asset.volume = 0;
			this.audioE2_5_SlugQueenDrips_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioE2_5_SlugQueenDrips_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
	        // Ends once the clamped Lerp reaches the target; a target of 0 skips the loop
	        // entirely.
	        while (audioE2_5_SlugQueenDrips_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioE2_5_SlugQueenDrips_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
			audioE2_5_SlugQueenDrips_Asset.volume = targetVolume;
		}
		else
		{
			// Zeroing volume too keeps the source silent on later bus changes, since they multiply
			// by this base.
			this.audioE2_5_SlugQueenDrips_Asset.volume = 0;
			this.volume = 0;
		}
	}
}
