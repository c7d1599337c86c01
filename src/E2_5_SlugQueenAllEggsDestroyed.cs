/*
 * Plays one sound through an AudioSource it adds to its own GameObject, taking clip, volume, pitch
 * and looping from E2_5_SlugQueenAllEggsDestroyed_Asset. Awake builds the source, subscribes to
 * the asset's bus and, when the asset names a state group, to AudioWrapper state changes, then
 * calls PlayEvent. The volume and pitch fields hold the clip's own values and busVolume/busPitch
 * the last bus values, so PlayEvent and the bus handlers apply their product. A state change
 * cross-fades: a temporary copy of the old sound fades out while the main source fades the newly
 * read clip in.
 */
using UnityEngine;
using System.Collections;

public class E2_5_SlugQueenAllEggsDestroyed : AudioEvent 
{
	/// <summary>
	/// Awake sets this, so it refers to whichever instance woke most recently.
	/// </summary>
	public static E2_5_SlugQueenAllEggsDestroyed instance;
		
	public bool init;
	
	private AudioSource audioE2_5_SlugQueenAllEggsDestroyed_Asset;
	
	public string stateGroupName = string.Empty;
	
	
	/// <summary>
	/// State the source currently plays; StateUpdated cross-fades only when an incoming state
	/// differs from it.
	/// </summary>
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Clip's base volume before the bus factor; the applied volume is volume * busVolume.
	/// </summary>
	private float volume = 1f;
	private float busVolume = 1f;
	
	private float pitch = 1f;
	private float busPitch = 1f;

	/// <summary>
	/// The bus handlers and the state handler are subscribed here and removed in OnDestroy.
	/// </summary>
	public void Awake()
	{
		instance = this;
		
		this.audioE2_5_SlugQueenAllEggsDestroyed_Asset = this.gameObject.AddComponent<AudioSource>();
		this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.maxDistance = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnAttenuation();
		// Custom rolloff uses the source's own curve out to the maxDistance read from the asset's
		// attenuation.
		this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.rolloffMode = AudioRolloffMode.Custom;
		this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.spread = 20f;
		this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.playOnAwake = false;

		AudioBus bus = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		this.stateGroupName = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnStateGroupName();
		
		// A non-empty group name from the asset is replaced by the class name, which is the group
		// string StateUpdated matches; the loop flag set here is overwritten by info.loop in
		// PlayEvent when a clip exists.
		if(stateGroupName != string.Empty)
		{       
			this.stateGroupName = "E2_5_SlugQueenAllEggsDestroyed";
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		// init must be true before PlayEvent, which does nothing while it is false.
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnBusInstance();
		// Removing with a new delegate instance works because C# delegates compare equal when
		// target and method match; removing the state handler when Awake never added it is a
		// no-op.
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo info = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnClip();
			
			// "NULL" marks no clip: the source keeps its previous clip and settings and is not
			// played.
			if (info.clipName != "NULL")
			{
				this.lastSavedState = info.initialStateName;
				// The as cast yields null when the resource is missing or is not an AudioClip.
				this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// Example: info.volume 0.8 with busVolume 0.5 plays at 0.4, while volume keeps 0.8
				// for later bus changes.
				this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.loop = info.loop;
				this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.Play();
			}
		}
	}
	
	
	
	public void audioE2_5_SlugQueenAllEggsDestroyed_Asset_Stop()
	{
		if(this.audioE2_5_SlugQueenAllEggsDestroyed_Asset != null)
		{
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_5_SlugQueenAllEggsDestroyed_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume;
		// MoveTowards lowers the volume by Time.deltaTime/speed per frame, so speed is the seconds
		// for a drop from 1 to 0; at 50 frames a second and speed 2 each step is 0.01. It lands
		// exactly on 0, which ends the loop.
		while(audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f/speed));
			audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenAllEggsDestroyed_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(this.audioE2_5_SlugQueenAllEggsDestroyed_Asset != null)
		{
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(this.audioE2_5_SlugQueenAllEggsDestroyed_Asset != null)
		{
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = newVolume * volume;
		}
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(this.stateGroupName == group && this.lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnFadeInTime();
		// The old clip is copied to a temporary source, resumed at the same time offset, volume
		// and pitch, so it can fade out while the main source is reused for the new clip.
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.clip;
		source2.Play();
		source2.time = this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.time;
		source2.volume = this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume;
		source2.pitch = this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            // t is unscaled real time elapsed over fadeTime and Lerp clamps it at 1; with fadeTime
            // 2 the volume is half after 1 s and 0 after 2 s, which ends the loop.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			// Storing the new base volume keeps later bus changes scaled from it.
			this.volume = info.volume;
			float fadeTime = E2_5_SlugQueenAllEggsDestroyed_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * busVolume;
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = 0;
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
	        // The clamped Lerp reaches targetVolume when t hits 1, ending the loop; with a target
	        // of 0 the loop is skipped, and the line after it sets the exact target.
	        while (audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
			audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = targetVolume;
		}
		else
		{
			// The old sound still fades out on its temporary source while the main one is silent.
			this.audioE2_5_SlugQueenAllEggsDestroyed_Asset.volume = 0;
			this.volume = 0;
		}
	}
}
