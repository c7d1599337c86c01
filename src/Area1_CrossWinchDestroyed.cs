/*
 * Owns one AudioSource on its GameObject and plays the clip described by ReturnClip, keeping clip
 * volume and pitch apart from the bus multipliers so either can change. Awake subscribes to bus
 * volume and pitch events and, when a state group is configured, to state changes, then plays;
 * OnDestroy reverses the subscriptions. A state change runs two coroutines side by side, fading a
 * temporary duplicate of the old sound to silence and bringing the main source up on the reloaded
 * clip.
 */
using UnityEngine;
using System.Collections;

public class Area1_CrossWinchDestroyed : AudioEvent
{  
    public static Area1_CrossWinchDestroyed instance;
    public bool init = false;
    private AudioSource audioArea1_CrossWinchDestroyed_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// Base values from the clip info; PlayEvent and the fade-in update them, and the bus handlers
	/// multiply them by the bus level.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
    		public void Awake()
			{
			instance = this;
			audioArea1_CrossWinchDestroyed_Asset = gameObject.AddComponent<AudioSource>();
			audioArea1_CrossWinchDestroyed_Asset.maxDistance = Area1_CrossWinchDestroyed_Asset.ReturnAttenuation();
				audioArea1_CrossWinchDestroyed_Asset.rolloffMode = AudioRolloffMode.Custom;
				audioArea1_CrossWinchDestroyed_Asset.spread = 20f;
				audioArea1_CrossWinchDestroyed_Asset.playOnAwake = false;
				AudioBus _bus = Area1_CrossWinchDestroyed_Asset.ReturnBusInstance();
				_bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				stateGroupName = Area1_CrossWinchDestroyed_Asset.ReturnStateGroupName();
				// State handling is only enabled for a non-empty group; the group name is then
				// fixed to this event's name for the comparison in StateUpdated.
				if(stateGroupName != string.Empty) {
					stateGroupName = "Area1_CrossWinchDestroyed";
	              	audioArea1_CrossWinchDestroyed_Asset.loop = true;
					AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	
				}
				init = true;
				PlayEvent();			  
			}

			public void OnDestroy()
			{
				AudioBus _bus = Area1_CrossWinchDestroyed_Asset.ReturnBusInstance();
				// Removal works with a fresh delegate because delegates compare equal by target
				// and method.
				_bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
			}

	public override void PlayEvent(){
		if(init == true) {
	        WwiseClipInfo clip = Area1_CrossWinchDestroyed_Asset.ReturnClip();
			if(clip.clipName != "NULL") {
				this.lastSavedState = clip.initialStateName;
				audioArea1_CrossWinchDestroyed_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
					// Applies the bus level already stored, e.g. clip volume 1.0 under a bus at
					// 0.25 starts at 0.25.
					audioArea1_CrossWinchDestroyed_Asset.volume = clip.volume * this.busVolume;
				this.volume = clip.volume;
					audioArea1_CrossWinchDestroyed_Asset.pitch = clip.pitch * this.busPitch;
				this.pitch = clip.pitch;
					audioArea1_CrossWinchDestroyed_Asset.loop = clip.loop;
					audioArea1_CrossWinchDestroyed_Asset.Play();
			}
		}
	}


	public void audioArea1_CrossWinchDestroyed_Asset_Stop() 
	{
		if (audioArea1_CrossWinchDestroyed_Asset != null) 
		{
			audioArea1_CrossWinchDestroyed_Asset.Stop();
		}
	}


    public IEnumerator _audioArea1_CrossWinchDestroyed_Asset_Stop(float speed)
    {
        float startVol = audioArea1_CrossWinchDestroyed_Asset.volume;

        while (audioArea1_CrossWinchDestroyed_Asset.volume != 0)
        {
            // MoveTowards never overshoots 0, so the exact-zero test ends the loop; the volume
            // falls by 1/speed per second.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea1_CrossWinchDestroyed_Asset.volume = startVol;
            yield return null;
        }

        audioArea1_CrossWinchDestroyed_Asset.Stop();
    }


    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

	public void AdjustPitchFromBus(float newPitch){
		if (audioArea1_CrossWinchDestroyed_Asset != null)
		{
			// New bus pitch times clip pitch, e.g. bus 2 and clip 0.9 give 1.8.
			audioArea1_CrossWinchDestroyed_Asset.pitch = newPitch * this.pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if (audioArea1_CrossWinchDestroyed_Asset != null)
		{
			audioArea1_CrossWinchDestroyed_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
		if(stateGroupName == group) {
			if(this.lastSavedState != state){
				// The fade-out must start first: it runs up to its first yield at once, capturing
				// the old clip and volume before the fade-in replaces them.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());	
				this.lastSavedState = state;
			}
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// The fade-in time also sets the fade-out length, so both halves of the crossfade take the
		// same time.
		float fadeTime = Area1_CrossWinchDestroyed_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
	        source2.clip = audioArea1_CrossWinchDestroyed_Asset.clip;
		source2.Play();
		source2.time = audioArea1_CrossWinchDestroyed_Asset.time;
		source2.volume = audioArea1_CrossWinchDestroyed_Asset.volume;
		source2.pitch = audioArea1_CrossWinchDestroyed_Asset.pitch;
		
	    		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0f) {
			// Elapsed real time divided by fadeTime; at 3 s of a 3 s fade t is 1 and volume is 0.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0f, t);
			yield return null;
		}
		// Only the temporary component is removed; the main source keeps playing.
		Destroy(source2);
	}

	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{

		WwiseClipInfo info = Area1_CrossWinchDestroyed_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			this.volume = info.volume;
			
					float fadeTime = Area1_CrossWinchDestroyed_Asset.ReturnFadeInTime();
			// Bus level read at the start of the fade; e.g. info volume 0.5 with bus 0.8 targets
			// 0.4.
			float targetVolume = this.volume * this.busVolume;
			audioArea1_CrossWinchDestroyed_Asset.volume = 0;
		    		audioArea1_CrossWinchDestroyed_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		    		audioArea1_CrossWinchDestroyed_Asset.Play();
		
		    		float startTime = Time.realtimeSinceStartup;
					while(audioArea1_CrossWinchDestroyed_Asset.volume < targetVolume) {
						float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
						audioArea1_CrossWinchDestroyed_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
						yield return null;
					}
					audioArea1_CrossWinchDestroyed_Asset.volume = targetVolume;
		} else {
			// No clip: the source stays silent instead of stopping, and a base of 0 keeps bus
			// changes from raising it.
			audioArea1_CrossWinchDestroyed_Asset.volume = 0;
			this.volume = 0;	
		}
	}
}
