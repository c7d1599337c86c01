/*
 * Plays one sound on an AudioSource that this component adds to its GameObject, configured from
 * E2_5_SlugQueenIdle_Asset. Awake creates the source and hooks the bus. When a state group is
 * named, it also hooks AudioWrapper state changes, then calls PlayEvent after init is set. Bus
 * changes rescale the source from the stored clip volume and pitch. A state change in this group
 * crossfades from a temporary copy of the current sound to the newly returned clip.
 * E2_5_SlugQueenExplode stops this sound by name through SendMessage when both share a GameObject.
 */
using UnityEngine;
using System.Collections;

public class E2_5_SlugQueenIdle : AudioEvent {


		/// <summary>
		/// Each Awake replaces this, so it holds the last awakened instance.
		/// </summary>
		public static E2_5_SlugQueenIdle instance;


		public bool init;
	
		private AudioSource audioE2_5_SlugQueenIdle_Asset;
	
		public string stateGroupName = string.Empty;

		public string lastSavedState = string.Empty;

		private float volume = 1f;

		private float busVolume = 1f;

		private float pitch = 1f;

		private float busPitch = 1f;



        public void Awake()
        {
			instance = this;

		audioE2_5_SlugQueenIdle_Asset = gameObject.AddComponent<AudioSource>();audioE2_5_SlugQueenIdle_Asset.maxDistance = E2_5_SlugQueenIdle_Asset.ReturnAttenuation();audioE2_5_SlugQueenIdle_Asset.rolloffMode = AudioRolloffMode.Custom;audioE2_5_SlugQueenIdle_Asset.spread = 20f;audioE2_5_SlugQueenIdle_Asset.playOnAwake = false;
		

            AudioBus bus = E2_5_SlugQueenIdle_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

			stateGroupName = E2_5_SlugQueenIdle_Asset.ReturnStateGroupName();
			// Only a non-empty asset group turns on state handling, and the group is then renamed
			// to the string StateUpdated checks.
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_5_SlugQueenIdle";
				audioE2_5_SlugQueenIdle_Asset.loop = true;

				AudioWrapper.OnStateChange += StateUpdated;

			}

			init = true;
			// Placed after init = true because PlayEvent is a no-op until then.
			PlayEvent();

        }

        public void OnDestroy()
        {
			AudioBus bus = E2_5_SlugQueenIdle_Asset.ReturnBusInstance();
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
			AudioWrapper.OnStateChange -= StateUpdated;
        }



		override public void PlayEvent()
        {
            if (init)
            {

			WwiseClipInfo e2_5_SlugQueenIdle_Asset_Clip = E2_5_SlugQueenIdle_Asset.ReturnClip();
			// When the clip name is "NULL", the source is neither loaded nor started.
			if(e2_5_SlugQueenIdle_Asset_Clip.clipName != "NULL"){
				lastSavedState = e2_5_SlugQueenIdle_Asset_Clip.initialStateName;
				audioE2_5_SlugQueenIdle_Asset.clip = Resources.Load("SFX/"+e2_5_SlugQueenIdle_Asset_Clip.clipName) as AudioClip;
				// For example, clip volume 0.6 with bus volume 0.5 gives 0.3; 0.6 is kept so the
				// bus can rescale it later.
				audioE2_5_SlugQueenIdle_Asset.volume = e2_5_SlugQueenIdle_Asset_Clip.volume * busVolume;
				volume = e2_5_SlugQueenIdle_Asset_Clip.volume;
				audioE2_5_SlugQueenIdle_Asset.pitch = e2_5_SlugQueenIdle_Asset_Clip.pitch * busPitch;
				pitch = e2_5_SlugQueenIdle_Asset_Clip.pitch;
				audioE2_5_SlugQueenIdle_Asset.loop = e2_5_SlugQueenIdle_Asset_Clip.loop;
				audioE2_5_SlugQueenIdle_Asset.Play();
	        }


			}
       }
	/// <summary>
	/// This is the target of the SendMessage call in E2_5_SlugQueenExplode.PlayEvent; the null
	/// check covers a source that does not exist yet.
	/// </summary>
	public void audioE2_5_SlugQueenIdle_Asset_Stop(){
		if (audioE2_5_SlugQueenIdle_Asset != null) {
			audioE2_5_SlugQueenIdle_Asset.Stop ();
		}
	}
	/// <summary>
	/// Moves volume toward zero by deltaTime/speed per frame, in scaled time, then stops; from 0.5
	/// with speed 1 that takes about half a second.
	/// </summary>
	public IEnumerator _audioE2_5_SlugQueenIdle_Asset_Stop(float speed){
		float startVol = audioE2_5_SlugQueenIdle_Asset.volume;
		while (audioE2_5_SlugQueenIdle_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
			audioE2_5_SlugQueenIdle_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenIdle_Asset.Stop ();
	}


		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
		{
			yield return new WaitForSeconds(delay);
			s.Play ();
		}



		public void AdjustPitchFromBus(float newPitch)
		{
			if (audioE2_5_SlugQueenIdle_Asset != null) {
				audioE2_5_SlugQueenIdle_Asset.pitch = newPitch * pitch;
			}
			busPitch = newPitch;
		}
		public void AdjustVolumeFromBus(float newVolume)
		{
			if (audioE2_5_SlugQueenIdle_Asset != null) {
				audioE2_5_SlugQueenIdle_Asset.volume = newVolume * volume;
			}
			busVolume = newVolume;
		}


		public void StateUpdated(string group, string state){
			if(stateGroupName == group && lastSavedState != state){
				// Must start before the fade-in, which runs at once and replaces the clip and
				// volume that this coroutine copies.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}


		/// <summary>
		/// The copy takes over the old sound at the same position and fades out linearly in real
		/// time over fadeTime, then is destroyed.
		/// </summary>
		private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
			float fadeTime = E2_5_SlugQueenIdle_Asset.ReturnFadeInTime();

			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			source2.clip = audioE2_5_SlugQueenIdle_Asset.clip;
			source2.Play();
			source2.time = audioE2_5_SlugQueenIdle_Asset.time;
			source2.volume = audioE2_5_SlugQueenIdle_Asset.volume;
			source2.pitch = audioE2_5_SlugQueenIdle_Asset.pitch;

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
			WwiseClipInfo info = E2_5_SlugQueenIdle_Asset.ReturnClip();


			if(info.clipName != "NULL"){
				volume = info.volume;
				float fadeTime = E2_5_SlugQueenIdle_Asset.ReturnFadeInTime();
				// The fade-in target includes the current bus volume; for example, 0.6 times 0.5
				// gives 0.3, reached after fadeTime real-time seconds.
				float targetVolume = volume * busVolume;

				audioE2_5_SlugQueenIdle_Asset.volume = 0f;
				audioE2_5_SlugQueenIdle_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;

				audioE2_5_SlugQueenIdle_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while(audioE2_5_SlugQueenIdle_Asset.volume < targetVolume){
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_5_SlugQueenIdle_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
					yield return null;

				}
				audioE2_5_SlugQueenIdle_Asset.volume = targetVolume;
			}else{
				// The zero stored volume keeps the source silent when the bus later rescales it.
				audioE2_5_SlugQueenIdle_Asset.volume = 0f;
				volume = 0f;
			}



		}

    }
