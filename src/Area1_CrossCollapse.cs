/*
 * Plays one sound effect on an AudioSource it adds to its GameObject, setting volume and pitch to
 * the clip's own values times multipliers sent by an audio bus. Awake sets up the source,
 * subscribes to bus and state-change events, then calls PlayEvent, and OnDestroy removes those
 * subscriptions. When this event's state group reports a new state, two coroutines started
 * together crossfade: a temporary source carries the old sound and fades out while the main source
 * loads the clip from ReturnClip and fades in.
 */
using UnityEngine;
using System.Collections;

public class Area1_CrossCollapse : AudioEvent
{  
    public static Area1_CrossCollapse instance;
    public bool init = false;
    private AudioSource audioArea1_CrossCollapse_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;

	/// <summary>
	/// volume and pitch hold the clip's own values and busVolume and busPitch the latest bus
	/// multipliers; the source is given their product, so either side can change without losing the
	/// other.
	/// </summary>
	private float volume = 1;
	private float busVolume = 1;
	private float pitch = 1;
	private float busPitch = 1;
    		public void Awake()
			{
			instance = this;
			audioArea1_CrossCollapse_Asset = gameObject.AddComponent<AudioSource>();
			audioArea1_CrossCollapse_Asset.maxDistance = Area1_CrossCollapse_Asset.ReturnAttenuation();
				audioArea1_CrossCollapse_Asset.rolloffMode = AudioRolloffMode.Custom;
				audioArea1_CrossCollapse_Asset.spread = 20f;
				audioArea1_CrossCollapse_Asset.playOnAwake = false;
				AudioBus _bus = Area1_CrossCollapse_Asset.ReturnBusInstance();
				_bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				stateGroupName = Area1_CrossCollapse_Asset.ReturnStateGroupName();
				// A non-empty group name from the asset only switches state handling on; the
				// stored name is then replaced by this event's own name, which StateUpdated
				// compares with the incoming group.
				if(stateGroupName != string.Empty) {
					stateGroupName = "Area1_CrossCollapse";
	              	audioArea1_CrossCollapse_Asset.loop = true;
					AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);	
				}
				init = true;
				PlayEvent();			  
			}

			public void OnDestroy()
			{
				AudioBus _bus = Area1_CrossCollapse_Asset.ReturnBusInstance();
				// A newly built delegate still removes the one added in Awake, because delegate
				// equality compares target object and method.
				_bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
				_bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
				AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
			}

	public override void PlayEvent(){
		if(init == true) {
	        WwiseClipInfo clip = Area1_CrossCollapse_Asset.ReturnClip();
			if(clip.clipName != "NULL") {
				this.lastSavedState = clip.initialStateName;
				audioArea1_CrossCollapse_Asset.clip = Resources.Load("SFX/" + clip.clipName) as AudioClip;
					// The base volume is scaled by the current bus level, e.g. clip volume 0.8
					// with bus 0.5 plays at 0.4; the base is kept so bus changes can recompute it.
					audioArea1_CrossCollapse_Asset.volume = clip.volume * this.busVolume;
				this.volume = clip.volume;
					audioArea1_CrossCollapse_Asset.pitch = clip.pitch * this.busPitch;
				this.pitch = clip.pitch;
					audioArea1_CrossCollapse_Asset.loop = clip.loop;
					audioArea1_CrossCollapse_Asset.Play();
			}
		}
	}


	public void audioArea1_CrossCollapse_Asset_Stop() 
	{
		if (audioArea1_CrossCollapse_Asset != null) 
		{
			audioArea1_CrossCollapse_Asset.Stop();
		}
	}


    public IEnumerator _audioArea1_CrossCollapse_Asset_Stop(float speed)
    {
        float startVol = audioArea1_CrossCollapse_Asset.volume;

        while (audioArea1_CrossCollapse_Asset.volume != 0)
        {
            // Each frame the volume drops by deltaTime / speed, so speed is seconds per unit of
            // volume: from 1.0 with speed 2 it takes about 2 seconds. MoveTowards lands exactly on
            // 0, which ends the loop.
            startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
            audioArea1_CrossCollapse_Asset.volume = startVol;
            yield return null;
        }

        audioArea1_CrossCollapse_Asset.Stop();
    }


    public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
    {
        yield return new WaitForSeconds(delay);
        s.Play();
    }

	public void AdjustPitchFromBus(float newPitch){
		if (audioArea1_CrossCollapse_Asset != null)
		{
			audioArea1_CrossCollapse_Asset.pitch = newPitch * this.pitch;
		}
		this.busPitch = newPitch;
	}
	public void AdjustVolumeFromBus(float newVolume){
		if (audioArea1_CrossCollapse_Asset != null)
		{
			audioArea1_CrossCollapse_Asset.volume = newVolume * this.volume;
		}
		this.busVolume = newVolume;
	}
	public void StateUpdated(string group, string state){
		if(stateGroupName == group) {
			if(this.lastSavedState != state){
				// Order matters: each coroutine runs synchronously up to its first yield, so the
				// fade-out copies the old clip, position and volume before the fade-in swaps the
				// clip and zeroes the volume.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());	
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());	
				this.lastSavedState = state;
			}
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = Area1_CrossCollapse_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
	        source2.clip = audioArea1_CrossCollapse_Asset.clip;
		source2.Play();
		source2.time = audioArea1_CrossCollapse_Asset.time;
		source2.volume = audioArea1_CrossCollapse_Asset.volume;
		source2.pitch = audioArea1_CrossCollapse_Asset.pitch;
		
	    		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		while(source2.volume > 0f) {
			// t is elapsed real time over fadeTime, e.g. 1 s into a 2 s fade gives 0.5 and half
			// the start volume; Lerp clamps t at 1, where volume reaches 0 and the loop ends.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0f, t);
			yield return null;
		}
		Destroy(source2);
	}

	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{

		WwiseClipInfo info = Area1_CrossCollapse_Asset.ReturnClip();
		if(info.clipName != "NULL") {
			this.volume = info.volume;
			
					float fadeTime = Area1_CrossCollapse_Asset.ReturnFadeInTime();
			float targetVolume = this.volume * this.busVolume;
			audioArea1_CrossCollapse_Asset.volume = 0;
		    		audioArea1_CrossCollapse_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
		    		audioArea1_CrossCollapse_Asset.Play();
		
		    		float startTime = Time.realtimeSinceStartup;
					while(audioArea1_CrossCollapse_Asset.volume < targetVolume) {
						float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
						audioArea1_CrossCollapse_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
						yield return null;
					}
					audioArea1_CrossCollapse_Asset.volume = targetVolume;
		} else {
			// Without a clip the main source is silenced rather than stopped, and a stored base of
			// 0 keeps later bus adjustments at 0 too.
			audioArea1_CrossCollapse_Asset.volume = 0;
			this.volume = 0;	
		}
	}
}
