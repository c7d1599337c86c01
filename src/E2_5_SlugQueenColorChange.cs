/*
 * Drives two sounds at once, a colour change and a groan, each on its own AudioSource added to
 * this GameObject and configured from its own asset. Awake builds both sources, subscribes to the
 * colour change asset's bus and, when that asset names a state group, to AudioWrapper state
 * changes, then PlayEvent starts whichever of the two has a clip. Bus volume changes scale each
 * source from its own base volume, while both sources share one base pitch. State changes
 * cross-fade only the colour change source; the groan keeps playing as set by PlayEvent.
 */
using UnityEngine;
using System.Collections;

public class E2_5_SlugQueenColorChange : AudioEvent 
{
	public static E2_5_SlugQueenColorChange instance;
		
	public bool init;
	
	private AudioSource audioE2_5_SlugQueenColorChange_Asset;
	/// <summary>
	/// Second source, configured and started alongside the colour change one but left untouched by
	/// the state cross-fade.
	/// </summary>
	private AudioSource audioE2_5_SlugQueenGroan_Asset;
	
	public string stateGroupName = string.Empty;
	
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1f;
	/// <summary>
	/// The groan's own base volume, so a bus change scales each source from the value its clip
	/// asked for.
	/// </summary>
	private float groanVolume = 1f;
	private float busVolume = 1f;
	
	/// <summary>
	/// Shared by both sources; when the groan has a clip its pitch is stored last and the bus
	/// applies it to both.
	/// </summary>
	private float pitch = 1f;
	private float busPitch = 1f;

	public void Awake()
	{
		instance = this;
		
		this.audioE2_5_SlugQueenColorChange_Asset = this.gameObject.AddComponent<AudioSource>();
		this.audioE2_5_SlugQueenColorChange_Asset.maxDistance = E2_5_SlugQueenColorChange_Asset.ReturnAttenuation();
		this.audioE2_5_SlugQueenColorChange_Asset.rolloffMode = AudioRolloffMode.Custom;
		this.audioE2_5_SlugQueenColorChange_Asset.spread = 20f;
		this.audioE2_5_SlugQueenColorChange_Asset.playOnAwake = false;
		this.audioE2_5_SlugQueenGroan_Asset = this.gameObject.AddComponent<AudioSource>();
		this.audioE2_5_SlugQueenGroan_Asset.maxDistance = E2_5_SlugQueenGroan_Asset.ReturnAttenuation();
		this.audioE2_5_SlugQueenGroan_Asset.rolloffMode = AudioRolloffMode.Custom;
		this.audioE2_5_SlugQueenGroan_Asset.spread = 20f;
		this.audioE2_5_SlugQueenGroan_Asset.playOnAwake = false;

		// Only the colour change asset's bus is subscribed, and its volume and pitch reach both
		// sources.
		AudioBus bus = E2_5_SlugQueenColorChange_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		
		this.stateGroupName = E2_5_SlugQueenColorChange_Asset.ReturnStateGroupName();
		
		// The colour change asset alone decides whether state changes are listened for; the class
		// name then becomes the group StateUpdated compares against.
		if(stateGroupName != string.Empty)
		{       
			this.stateGroupName = "E2_5_SlugQueenColorChange";
			this.audioE2_5_SlugQueenColorChange_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		init = true;
		// PlayEvent runs only after init is set, so both sources get their clips as soon as they
		// exist.
		PlayEvent();
	}
	
	public void OnDestroy()
	{
		// Delegates compare by target and method, so these fresh instances remove the handlers
		// Awake added.
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
		AudioBus bus = E2_5_SlugQueenColorChange_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
	}
	
	public override void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo info = E2_5_SlugQueenColorChange_Asset.ReturnClip();
			
			// Either sound may be missing; each "NULL" check skips only its own source.
			if (info.clipName != "NULL")
			{
				this.lastSavedState = info.initialStateName;
				this.audioE2_5_SlugQueenColorChange_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				this.audioE2_5_SlugQueenColorChange_Asset.volume = info.volume * busVolume;
				this.volume = info.volume;
				// Example: info.pitch 1.2 with busPitch 0.5 plays at 0.6.
				this.audioE2_5_SlugQueenColorChange_Asset.pitch = info.pitch * busPitch;
				this.pitch = info.pitch;
				this.audioE2_5_SlugQueenColorChange_Asset.loop = info.loop;
				this.audioE2_5_SlugQueenColorChange_Asset.Play();
			}
			
			// The groan is read second, so when it has a clip its state name overwrites the one
			// from the colour change.
			info = E2_5_SlugQueenGroan_Asset.ReturnClip();
			
			if (info.clipName != "NULL")
			{
				this.lastSavedState = info.initialStateName;
				this.audioE2_5_SlugQueenGroan_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
				// Example: info.volume 0.6 with busVolume 0.5 starts the groan at 0.3.
				this.audioE2_5_SlugQueenGroan_Asset.volume = info.volume * busVolume;
				this.groanVolume = info.volume;
				this.audioE2_5_SlugQueenGroan_Asset.pitch = info.pitch * busPitch;
				// This overwrites the colour change's base pitch, so bus pitch changes use the
				// groan's value for both sources.
				this.pitch = info.pitch;
				this.audioE2_5_SlugQueenGroan_Asset.loop = info.loop;
				this.audioE2_5_SlugQueenGroan_Asset.Play();
			}
		}
	}
	
	
	
	public void audioE2_5_SlugQueenColorChange_Asset_Stop()
	{
		if(this.audioE2_5_SlugQueenColorChange_Asset != null)
		{
			this.audioE2_5_SlugQueenColorChange_Asset.Stop();
		}
	}
	
	public IEnumerator _audioE2_5_SlugQueenColorChange_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_SlugQueenColorChange_Asset.volume;
		while(audioE2_5_SlugQueenColorChange_Asset.volume != 0f)
		{
			// Each frame lowers by Time.deltaTime/speed until exactly 0; with speed 0.5 a volume
			// of 1 takes half a second.
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f/speed));
			audioE2_5_SlugQueenColorChange_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenColorChange_Asset.Stop();
	}
	
	public void audioE2_5_SlugQueenGroan_Asset_Stop()
	{
		if(this.audioE2_5_SlugQueenGroan_Asset != null)
		{
			this.audioE2_5_SlugQueenGroan_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Same fade as the colour change version but on the groan source; speed is the seconds for a
	/// full-scale drop from 1 to 0.
	/// </summary>
	public IEnumerator _audioE2_5_SlugQueenGroan_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_SlugQueenGroan_Asset.volume;
		while(audioE2_5_SlugQueenGroan_Asset.volume != 0f)
		{
			startVol = Mathf.MoveTowards(startVol, 0f, Time.deltaTime * (1f/speed));
			audioE2_5_SlugQueenGroan_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenGroan_Asset.Stop();
	}
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if(this.audioE2_5_SlugQueenColorChange_Asset != null)
		{
			// Both sources get newPitch times the one shared base pitch: with pitch 1.2 and
			// newPitch 0.5 each plays at 0.6.
			this.audioE2_5_SlugQueenColorChange_Asset.pitch = newPitch * pitch;
		}
		if(this.audioE2_5_SlugQueenGroan_Asset != null)
		{
			this.audioE2_5_SlugQueenGroan_Asset.pitch = newPitch * pitch;
		}
		this.busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus(float newVolume)
	{
		if(this.audioE2_5_SlugQueenColorChange_Asset != null)
		{
			// Each source scales its own base: volume 0.8 and groanVolume 0.6 with newVolume 0.5
			// give 0.4 and 0.3.
			this.audioE2_5_SlugQueenColorChange_Asset.volume = newVolume * volume;
		}
		if(this.audioE2_5_SlugQueenGroan_Asset != null)
		{
			this.audioE2_5_SlugQueenGroan_Asset.volume = newVolume * groanVolume;
		}
		// Stored so the next PlayEvent and fade-in multiply by the current bus level.
		this.busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// A repeat of the current state starts no new fade; lastSavedState is updated after the
		// two coroutines start.
		if(this.stateGroupName == group && this.lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_5_SlugQueenColorChange_Asset.ReturnFadeInTime();
		// The copy takes the colour change clip, position, volume and pitch, then fades out on its
		// own.
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = this.audioE2_5_SlugQueenColorChange_Asset.clip;
		source2.Play();
		source2.time = this.audioE2_5_SlugQueenColorChange_Asset.time;
		source2.volume = this.audioE2_5_SlugQueenColorChange_Asset.volume;
		source2.pitch = this.audioE2_5_SlugQueenColorChange_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
        while (source2.volume > 0)
        {
            // Real time keeps the fade independent of timeScale; Lerp clamps t at 1, so volume
            // reaches 0 and the temporary source is destroyed.
            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
            source2.volume = Mathf.Lerp(startVolume, 0, t);
            yield return null;
        }
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_SlugQueenColorChange_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			// The base volume is replaced before the target is computed, so target = info.volume *
			// busVolume, e.g. 0.8 * 0.5 = 0.4.
			this.volume = info.volume;
			float fadeTime = E2_5_SlugQueenColorChange_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * busVolume;
			// Starting from 0 lets the Lerp below fade the new clip in over fadeTime.
			this.audioE2_5_SlugQueenColorChange_Asset.volume = 0;
			this.audioE2_5_SlugQueenColorChange_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			this.audioE2_5_SlugQueenColorChange_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
	        while (audioE2_5_SlugQueenColorChange_Asset.volume < targetVolume)
	        {
	            float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
	            audioE2_5_SlugQueenColorChange_Asset.volume = Mathf.Lerp(0, targetVolume, t);
	            yield return null;
	        }
			// Sets the exact target after the loop ends.
			audioE2_5_SlugQueenColorChange_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the source is muted, and stays so on bus changes.
			this.audioE2_5_SlugQueenColorChange_Asset.volume = 0;
			this.volume = 0;
		}
	}
}
