/*
 * Plays one sound effect on an AudioSource created in Awake, with the source volume and pitch
 * always derived as clip value times bus multiplier. Awake configures spatial settings, subscribes
 * to bus events and optionally to state changes, then calls PlayEvent; OnDestroy unsubscribes.
 * When a different state arrives for this event's group, a temporary source continues the current
 * sound and fades out while the main source switches to the clip from ReturnClip and fades in over
 * the same time.
 */
using UnityEngine;
using System.Collections;

public class Area1_DroidStalk_Cross : AudioEvent
{  
    /// <summary>
    /// Last instance to run Awake; a later instance replaces it.
    /// </summary>
    public static Area1_DroidStalk_Cross instance;
    public bool init = false;
    private AudioSource audioArea1_DroidStalk_Cross_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Defaults of 1 leave the other factor unchanged until PlayEvent or a bus event sets a value.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
    		public void Awake()
			{
			instance = this;
			audioArea1_DroidStalk_Cross_Asset = gameObject.AddComponent<AudioSource>();
			audioArea1_DroidStalk_Cross_Asset.maxDistance = Area1_DroidStalk_Cross_Asset.ReturnAttenuation();
				audioArea1_DroidStalk_Cross_Asset.rolloffMode = AudioRolloffMode.Custom;
				audioArea1_DroidStalk_Cross_Asset.spread = 20f;
				audioArea1_DroidStalk_Cross_Asset.playOnAwake = false;
				AudioBus _bus = Area1_DroidStalk_Cross_Asset.ReturnBusInstance();
				_bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				stateGroupName = Area1_DroidStalk_Cross_Asset.ReturnStateGroupName();
				// An empty group name leaves StateUpdated unsubscribed, so no crossfades happen
				// for this event.
				if(stateGroupName != string.Empty) {
					stateGroupName = "Area1_DroidStalk_Cross";
	              	audioArea1_DroidStalk_Cross_Asset.loop = true;
					AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	
				}
				// Set before PlayEvent, whose guard would otherwise skip playback.
				init = true;
				PlayEvent();			  
			}

			public void OnDestroy()
			{
				// The bus is fetched again here; the subscriptions are removed from the instance
				// ReturnBusInstance returns now.
				AudioBus _bus = Area1_DroidStalk_Cross_Asset.ReturnBusInstance();
				_bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
			}

	public override void PlayEvent(){
		if(init == true) {
	        WwiseClipInfo clip = Area1_DroidStalk_Cross_Asset.ReturnClip();
			if(clip.clipName != "NULL") {
				this.lastSavedState = clip.initialStateName;
				audioArea1_DroidStalk_Cross_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
					// Volume is clip level times stored bus level, e.g. 0.7 × 1 = 0.7 while no bus
					// event has arrived.
					audioArea1_DroidStalk_Cross_Asset.volume = clip.volume * this.busVolume;
				this.volume = clip.volume;
					audioArea1_DroidStalk_Cross_Asset.pitch = clip.pitch * this.busPitch;
				this.pitch = clip.pitch;
					audioArea1_DroidStalk_Cross_Asset.loop = clip.loop;
					audioArea1_DroidStalk_Cross_Asset.Play();
			}
		}
	}


	public void audioArea1_DroidStalk_Cross_Asset_Stop() 
	{
		if (audioArea1_DroidStalk_Cross_Asset != null) 
		{
			audioArea1_DroidStalk_Cross_Asset.Stop();
		}
	}


    public IEnumerator _audioArea1_DroidStalk_Cross_Asset_Stop(float speed)
    {
        float startVol = audioArea1_DroidStalk_Cross_Asset.volume;

        while (audioArea1_DroidStalk_Cross_Asset.volume != 0)
        {
            // speed is seconds per full unit of volume; halving it doubles the fade rate.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea1_DroidStalk_Cross_Asset.volume = startVol;
            yield return null;
        }

        audioArea1_DroidStalk_Cross_Asset.Stop();
    }


    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Plays whichever source is passed in, not necessarily this event's own.
        s.Play();
    }

	public void AdjustPitchFromBus(float newPitch){
		if (audioArea1_DroidStalk_Cross_Asset != null)
		{
			audioArea1_DroidStalk_Cross_Asset.pitch = newPitch * this.pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if (audioArea1_DroidStalk_Cross_Asset != null)
		{
			// Recomputed from the stored clip volume, e.g. bus 0.5 on clip volume 0.6 gives 0.3;
			// the bus value is stored for later PlayEvent or fade-in calls.
			audioArea1_DroidStalk_Cross_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
		if(stateGroupName == group) {
			// Same state twice does nothing; the new state is recorded immediately after both
			// coroutines start.
			if(this.lastSavedState != state){
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());	
				this.lastSavedState = state;
			}
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_DroidStalk_Cross_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
	        source2.clip = audioArea1_DroidStalk_Cross_Asset.clip;
		source2.Play();
		// Position is copied after Play so the duplicate continues where the main source was.
		source2.time = audioArea1_DroidStalk_Cross_Asset.time;
		source2.volume = audioArea1_DroidStalk_Cross_Asset.volume;
		source2.pitch = audioArea1_DroidStalk_Cross_Asset.pitch;
		
	    		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0f) {
			// Lerp clamps t to 1, so once fadeTime has elapsed volume reaches 0 and the loop
			// exits.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{

		WwiseClipInfo info = Area1_DroidStalk_Cross_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			this.volume = info.volume;
			
					float fadeTime = Area1_DroidStalk_Cross_Asset.ReturnFadeInTime();
			// Target is fixed when the fade starts, e.g. clip 0.9 with bus 1 fades up to 0.9.
			float targetVolume = this.volume * this.busVolume;
			audioArea1_DroidStalk_Cross_Asset.volume = 0;
		    		audioArea1_DroidStalk_Cross_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		    		audioArea1_DroidStalk_Cross_Asset.Play();
		
		    		float startTime = Time.realtimeSinceStartup;
					while(audioArea1_DroidStalk_Cross_Asset.volume < targetVolume) {
						float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
						audioArea1_DroidStalk_Cross_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
						yield return null;
					}
					// Ensures the final volume equals the clip-times-bus product.
					audioArea1_DroidStalk_Cross_Asset.volume = targetVolume;
		} else {
			// With a "NULL" clip the main source is muted rather than stopped, and a base of 0
			// keeps bus updates from raising it.
			audioArea1_DroidStalk_Cross_Asset.volume = 0;
			this.volume = 0;	
		}
	}
}
