/*
 * Plays one sound on an AudioSource that this component adds to its GameObject, configured from
 * E2_5_SlugQueenFeed_Asset. Awake creates the source and subscribes to the bus. When the asset
 * names a state group, it also subscribes to AudioWrapper state changes, then calls PlayEvent once
 * init is set. The stored clip volume and pitch are multiplied by the latest bus values whenever
 * either one changes. A new state in this component's group crossfades: a temporary copy of the
 * current sound fades out while the newly returned clip fades in on the main source.
 */
using UnityEngine;
using System.Collections;

public class E2_5_SlugQueenFeed : AudioEvent {


		/// <summary>
		/// Each Awake overwrites this with the latest instance.
		/// </summary>
		public static E2_5_SlugQueenFeed instance;


		public bool init;
	
		private AudioSource audioE2_5_SlugQueenFeed_Asset;
	
		public string stateGroupName = string.Empty;

		public string lastSavedState = string.Empty;

		private float volume = 1f;

		private float busVolume = 1f;

		private float pitch = 1f;

		private float busPitch = 1f;



        public void Awake()
        {
			instance = this;

		audioE2_5_SlugQueenFeed_Asset = gameObject.AddComponent<AudioSource>();audioE2_5_SlugQueenFeed_Asset.maxDistance = E2_5_SlugQueenFeed_Asset.ReturnAttenuation();audioE2_5_SlugQueenFeed_Asset.rolloffMode = AudioRolloffMode.Custom;audioE2_5_SlugQueenFeed_Asset.spread = 20f;audioE2_5_SlugQueenFeed_Asset.playOnAwake = false;
		

            AudioBus bus = E2_5_SlugQueenFeed_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

			stateGroupName = E2_5_SlugQueenFeed_Asset.ReturnStateGroupName();
			// Any non-empty group from the asset is swapped for this class's name, the value
			// StateUpdated matches; an empty one skips state handling.
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_5_SlugQueenFeed";
				audioE2_5_SlugQueenFeed_Asset.loop = true;

				AudioWrapper.OnStateChange += StateUpdated;

			}

			init = true;
			// Must follow init = true, since PlayEvent returns without acting while init is false.
			PlayEvent();

        }

        public void OnDestroy()
        {
			AudioBus bus = E2_5_SlugQueenFeed_Asset.ReturnBusInstance();
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
			AudioWrapper.OnStateChange -= StateUpdated;
        }



		override public void PlayEvent()
        {
            if (init)
            {

			WwiseClipInfo e2_5_SlugQueenFeed_Asset_Clip = E2_5_SlugQueenFeed_Asset.ReturnClip();
			// A "NULL" clip name leaves the source unloaded and unplayed.
			if(e2_5_SlugQueenFeed_Asset_Clip.clipName != "NULL"){
				lastSavedState = e2_5_SlugQueenFeed_Asset_Clip.initialStateName;
				audioE2_5_SlugQueenFeed_Asset.clip = Resources.Load("SFX/"+e2_5_SlugQueenFeed_Asset_Clip.clipName) as AudioClip;
				// For example, clip volume 0.8 under bus 0.5 plays at 0.4, while 0.8 is stored for
				// AdjustVolumeFromBus.
				audioE2_5_SlugQueenFeed_Asset.volume = e2_5_SlugQueenFeed_Asset_Clip.volume * busVolume;
				volume = e2_5_SlugQueenFeed_Asset_Clip.volume;
				audioE2_5_SlugQueenFeed_Asset.pitch = e2_5_SlugQueenFeed_Asset_Clip.pitch * busPitch;
				pitch = e2_5_SlugQueenFeed_Asset_Clip.pitch;
				audioE2_5_SlugQueenFeed_Asset.loop = e2_5_SlugQueenFeed_Asset_Clip.loop;
				audioE2_5_SlugQueenFeed_Asset.Play();
	        }


			}
       }
	public void audioE2_5_SlugQueenFeed_Asset_Stop(){
		if (audioE2_5_SlugQueenFeed_Asset != null) {
			audioE2_5_SlugQueenFeed_Asset.Stop ();
		}
	}
	/// <summary>
	/// Lowers volume by deltaTime/speed per frame in scaled time, so a fade from 1 takes speed
	/// seconds, then stops the source.
	/// </summary>
	public IEnumerator _audioE2_5_SlugQueenFeed_Asset_Stop(float speed){
		float startVol = audioE2_5_SlugQueenFeed_Asset.volume;
		while (audioE2_5_SlugQueenFeed_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
			audioE2_5_SlugQueenFeed_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenFeed_Asset.Stop ();
	}


		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
		{
			yield return new WaitForSeconds(delay);
			s.Play ();
		}



		public void AdjustPitchFromBus(float newPitch)
		{
			if (audioE2_5_SlugQueenFeed_Asset != null) {
				audioE2_5_SlugQueenFeed_Asset.pitch = newPitch * pitch;
			}
			busPitch = newPitch;
		}
		public void AdjustVolumeFromBus(float newVolume)
		{
			if (audioE2_5_SlugQueenFeed_Asset != null) {
				audioE2_5_SlugQueenFeed_Asset.volume = newVolume * volume;
			}
			busVolume = newVolume;
		}


		public void StateUpdated(string group, string state){
			if(stateGroupName == group && lastSavedState != state){
				// Started before the fade-in so that it copies the current clip, position, volume
				// and pitch before they are replaced.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}


		/// <summary>
		/// Fades the copy linearly over fadeTime real-time seconds; Lerp clamps t at 1, so the
		/// volume reaches zero and the copy is destroyed.
		/// </summary>
		private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
			float fadeTime = E2_5_SlugQueenFeed_Asset.ReturnFadeInTime();

			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			source2.clip = audioE2_5_SlugQueenFeed_Asset.clip;
			source2.Play();
			source2.time = audioE2_5_SlugQueenFeed_Asset.time;
			source2.volume = audioE2_5_SlugQueenFeed_Asset.volume;
			source2.pitch = audioE2_5_SlugQueenFeed_Asset.pitch;

			float startTime = Time.realtimeSinceStartup;
			float startVolume = source2.volume;

			while(source2.volume > 0){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				source2.volume = Mathf.Lerp(startVolume, 0f, t);
				yield return null;
			}

			Destroy(source2);
		}

		private IEnumerator CreateNewStateAtSource1AndFadeIn(){
			WwiseClipInfo info = E2_5_SlugQueenFeed_Asset.ReturnClip();


			// The source restarts silent with the new clip and rises to volume times bus volume;
			// for example, a target of 0.4 over 2 s is 0.1 at 0.5 s.
			if(info.clipName != "NULL"){
				volume = info.volume;
				float fadeTime = E2_5_SlugQueenFeed_Asset.ReturnFadeInTime();
				float targetVolume = volume * busVolume;

				audioE2_5_SlugQueenFeed_Asset.volume = 0f;
				audioE2_5_SlugQueenFeed_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;

				audioE2_5_SlugQueenFeed_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while(audioE2_5_SlugQueenFeed_Asset.volume < targetVolume){
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_5_SlugQueenFeed_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
					yield return null;

				}
				audioE2_5_SlugQueenFeed_Asset.volume = targetVolume;
			}else{
				// Without a clip the source goes silent and stays silent under bus changes, since
				// they multiply by the zero volume.
				audioE2_5_SlugQueenFeed_Asset.volume = 0f;
				volume = 0f;
			}



		}

    }
