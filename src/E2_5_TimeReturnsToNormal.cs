/*
 * Plays one sound on an AudioSource that this component adds to its GameObject, configured from
 * ReturnTimeToNormal_Asset. Awake creates the source and registers bus handlers. When the asset
 * names a state group, it also registers a state handler, then calls PlayEvent once init is true.
 * Bus volume and pitch are stored and multiplied with the clip's own values. A state change in
 * this group crossfades from a temporary copy of the current sound to the newly returned clip on
 * the main source.
 */
using UnityEngine;
using System.Collections;

public class E2_5_TimeReturnsToNormal : AudioEvent {


		/// <summary>
		/// Overwritten by every Awake, so it points at the last one.
		/// </summary>
		public static E2_5_TimeReturnsToNormal instance;


		public bool init;
	
		private AudioSource audioReturnTimeToNormal_Asset;
	
		public string stateGroupName = string.Empty;

		public string lastSavedState = string.Empty;

		private float volume = 1f;

		private float busVolume = 1f;

		private float pitch = 1f;

		private float busPitch = 1f;



        public void Awake()
        {
			instance = this;

		audioReturnTimeToNormal_Asset = gameObject.AddComponent<AudioSource>();audioReturnTimeToNormal_Asset.maxDistance = ReturnTimeToNormal_Asset.ReturnAttenuation();audioReturnTimeToNormal_Asset.rolloffMode = AudioRolloffMode.Custom;audioReturnTimeToNormal_Asset.spread = 20f;audioReturnTimeToNormal_Asset.playOnAwake = false;
		

            AudioBus bus = ReturnTimeToNormal_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

			stateGroupName = ReturnTimeToNormal_Asset.ReturnStateGroupName();
			// A non-empty group from the asset is replaced by this class's name for StateUpdated
			// to match; an empty one leaves state handling off.
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_5_TimeReturnsToNormal";
				audioReturnTimeToNormal_Asset.loop = true;

				AudioWrapper.OnStateChange += StateUpdated;

			}

			init = true;
			// Follows init = true, since PlayEvent acts only once init is set.
			PlayEvent();

        }

		/// <summary>
		/// Unity calls this even though it is private; it detaches the handlers that Awake added.
		/// </summary>
		private void OnDestroy()
		{
			AudioBus bus = ReturnTimeToNormal_Asset.ReturnBusInstance();
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
			AudioWrapper.OnStateChange -= StateUpdated;
		}



		override public void PlayEvent()
        {
            if (init)
            {

			WwiseClipInfo returnTimeToNormal_Asset_Clip = ReturnTimeToNormal_Asset.ReturnClip();
			// The clip name "NULL" marks that there is nothing to load or play.
			if(returnTimeToNormal_Asset_Clip.clipName != "NULL"){
				lastSavedState = returnTimeToNormal_Asset_Clip.initialStateName;
				audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/"+returnTimeToNormal_Asset_Clip.clipName) as AudioClip;
				// For example, a clip at 0.8 on a bus at 0.25 plays at 0.2, and the unscaled 0.8
				// is kept for bus changes.
				audioReturnTimeToNormal_Asset.volume = returnTimeToNormal_Asset_Clip.volume * busVolume;
				volume = returnTimeToNormal_Asset_Clip.volume;
				audioReturnTimeToNormal_Asset.pitch = returnTimeToNormal_Asset_Clip.pitch * busPitch;
				pitch = returnTimeToNormal_Asset_Clip.pitch;
				audioReturnTimeToNormal_Asset.loop = returnTimeToNormal_Asset_Clip.loop;
				audioReturnTimeToNormal_Asset.Play();
	        }


			}
       }
	public void audioReturnTimeToNormal_Asset_Stop(){
		if (audioReturnTimeToNormal_Asset != null) {
			audioReturnTimeToNormal_Asset.Stop ();
		}
	}
	/// <summary>
	/// Drops volume by deltaTime/speed per frame in scaled time until it is zero, then stops the
	/// source.
	/// </summary>
	public IEnumerator _audioReturnTimeToNormal_Asset_Stop(float speed){
		float startVol = audioReturnTimeToNormal_Asset.volume;
		while (audioReturnTimeToNormal_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
			audioReturnTimeToNormal_Asset.volume = startVol;
			yield return null;
		}
		audioReturnTimeToNormal_Asset.Stop ();
	}


		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
		{
			yield return new WaitForSeconds(delay);
			s.Play ();
		}



		public void AdjustPitchFromBus(float newPitch)
		{
			if (audioReturnTimeToNormal_Asset != null) {
				audioReturnTimeToNormal_Asset.pitch = newPitch * pitch;
			}
			busPitch = newPitch;
		}
		public void AdjustVolumeFromBus(float newVolume)
		{
			if (audioReturnTimeToNormal_Asset != null) {
				audioReturnTimeToNormal_Asset.volume = newVolume * volume;
			}
			busVolume = newVolume;
		}


		public void StateUpdated(string group, string state){
			if(stateGroupName == group && lastSavedState != state){
				// The fade-out goes first, copying the clip, position, volume and pitch before the
				// fade-in overwrites them.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}


		/// <summary>
		/// The fade runs on real time, so it advances at the same rate even when Time.timeScale is
		/// changed.
		/// </summary>
		private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
			float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();

			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			source2.clip = audioReturnTimeToNormal_Asset.clip;
			source2.Play();
			source2.time = audioReturnTimeToNormal_Asset.time;
			source2.volume = audioReturnTimeToNormal_Asset.volume;
			source2.pitch = audioReturnTimeToNormal_Asset.pitch;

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
			WwiseClipInfo info = ReturnTimeToNormal_Asset.ReturnClip();


			if(info.clipName != "NULL"){
				volume = info.volume;
				float fadeTime = ReturnTimeToNormal_Asset.ReturnFadeInTime();
				// The target includes the current bus volume: 0.8 times 0.25 is 0.2, reached
				// linearly over fadeTime.
				float targetVolume = volume * busVolume;

				audioReturnTimeToNormal_Asset.volume = 0f;
				audioReturnTimeToNormal_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;

				audioReturnTimeToNormal_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while(audioReturnTimeToNormal_Asset.volume < targetVolume){
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioReturnTimeToNormal_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
					yield return null;

				}
				audioReturnTimeToNormal_Asset.volume = targetVolume;
			}else{
				// Zeroing the stored volume keeps the source silent when bus volume changes later.
				audioReturnTimeToNormal_Asset.volume = 0f;
				volume = 0f;
			}



		}

    }
