/*
 * Plays two sounds, an explode clip and a groan clip, on AudioSources that this component adds to
 * its own GameObject, each set up from the static asset class named after it. Awake builds both
 * sources and subscribes to the audio bus. When a state group is configured, it also subscribes to
 * AudioWrapper state changes. It then sets init and calls PlayEvent. Bus volume and pitch are kept
 * apart from the clip values so that a source's level is clip value times bus value. A state
 * change crossfades only the explode source: a temporary copy fades out while the new clip fades
 * in.
 */
using UnityEngine;
using System.Collections;

public class E2_5_SlugQueenExplode : AudioEvent {


		/// <summary>
		/// Each Awake overwrites this, so it refers to the most recently awakened instance.
		/// </summary>
		public static E2_5_SlugQueenExplode instance;


		public bool init;
	
		private AudioSource audioE2_5_SlugQueenExplode_Asset;private AudioSource audioE2_5_SlugQueenGroan_Asset;
	
		public string stateGroupName = string.Empty;

		public string lastSavedState = string.Empty;

		/// <summary>
		/// Unscaled clip volume of the explode source, stored so that bus changes can recompute the
		/// source volume as bus times clip.
		/// </summary>
		private float volume = 1f;

		private float groanVolume = 1f;

		private float busVolume = 1f;

		/// <summary>
		/// Clip pitch without the bus factor; AdjustPitchFromBus multiplies it into both sources.
		/// </summary>
		private float pitch = 1f;

		private float busPitch = 1f;



        public void Awake()
        {
			instance = this;

		audioE2_5_SlugQueenExplode_Asset = gameObject.AddComponent<AudioSource>();audioE2_5_SlugQueenExplode_Asset.maxDistance = E2_5_SlugQueenExplode_Asset.ReturnAttenuation();audioE2_5_SlugQueenExplode_Asset.rolloffMode = AudioRolloffMode.Custom;audioE2_5_SlugQueenExplode_Asset.spread = 20f;audioE2_5_SlugQueenExplode_Asset.playOnAwake = false;
		
		audioE2_5_SlugQueenGroan_Asset = gameObject.AddComponent<AudioSource>();audioE2_5_SlugQueenGroan_Asset.maxDistance = E2_5_SlugQueenGroan_Asset.ReturnAttenuation();audioE2_5_SlugQueenGroan_Asset.rolloffMode = AudioRolloffMode.Custom;audioE2_5_SlugQueenGroan_Asset.spread = 20f;audioE2_5_SlugQueenGroan_Asset.playOnAwake = false;


            // The bus handlers are subscribed here and removed in OnDestroy.
            AudioBus bus = E2_5_SlugQueenExplode_Asset.ReturnBusInstance();
            bus.OnVolumeAdjustment += AdjustVolumeFromBus;
            bus.OnPitchAdjustment += AdjustPitchFromBus;

			stateGroupName = E2_5_SlugQueenExplode_Asset.ReturnStateGroupName();
			// A non-empty group name from the asset is replaced by this class's own name, which is
			// the value StateUpdated matches; with an empty name no state handler is added.
			// PlayEvent overwrites this loop flag whenever the clip name isn't "NULL".
			if(stateGroupName != string.Empty){
				stateGroupName = "E2_5_SlugQueenExplode";
				audioE2_5_SlugQueenExplode_Asset.loop = true;

				AudioWrapper.OnStateChange += StateUpdated;

			}

			init = true;
			// Comes after init is set, because PlayEvent does nothing while init is false.
			PlayEvent();

        }

        /// <summary>
        /// Removing StateUpdated has no effect even when Awake never added it, since removing an
        /// absent delegate leaves the event unchanged.
        /// </summary>
        public void OnDestroy()
        {
			AudioBus bus = E2_5_SlugQueenExplode_Asset.ReturnBusInstance();
			bus.OnVolumeAdjustment -= AdjustVolumeFromBus;
			bus.OnPitchAdjustment -= AdjustPitchFromBus;
			AudioWrapper.OnStateChange -= StateUpdated;
        }



		override public void PlayEvent()
        {
            if (init)
            {

			// Both clips write to the same pitch and lastSavedState fields, so after this method
			// the groan's values win; each source keeps its own clip volume for bus changes.
			WwiseClipInfo e2_5_SlugQueenExplode_Asset_Clip = E2_5_SlugQueenExplode_Asset.ReturnClip();
			// A clip name of "NULL" means this source gets no clip and is not started.
			if(e2_5_SlugQueenExplode_Asset_Clip.clipName != "NULL"){
				lastSavedState = e2_5_SlugQueenExplode_Asset_Clip.initialStateName;
				// Resources.Load returns null here if nothing under SFX/ has that name or the
				// asset is not an AudioClip, and the source is then left without a clip.
				audioE2_5_SlugQueenExplode_Asset.clip = Resources.Load("SFX/"+e2_5_SlugQueenExplode_Asset_Clip.clipName) as AudioClip;
				// For example, clip volume 0.8 under bus volume 0.5 plays at 0.4, while the
				// unscaled 0.8 is kept for later bus changes.
				audioE2_5_SlugQueenExplode_Asset.volume = e2_5_SlugQueenExplode_Asset_Clip.volume * busVolume;
				volume = e2_5_SlugQueenExplode_Asset_Clip.volume;
				audioE2_5_SlugQueenExplode_Asset.pitch = e2_5_SlugQueenExplode_Asset_Clip.pitch * busPitch;
				pitch = e2_5_SlugQueenExplode_Asset_Clip.pitch;
				audioE2_5_SlugQueenExplode_Asset.loop = e2_5_SlugQueenExplode_Asset_Clip.loop;
				audioE2_5_SlugQueenExplode_Asset.Play();
	        }
			WwiseClipInfo e2_5_SlugQueenGroan_Asset_Clip = E2_5_SlugQueenGroan_Asset.ReturnClip();
			if(e2_5_SlugQueenGroan_Asset_Clip.clipName != "NULL"){
				lastSavedState = e2_5_SlugQueenGroan_Asset_Clip.initialStateName;
				audioE2_5_SlugQueenGroan_Asset.clip = Resources.Load("SFX/"+e2_5_SlugQueenGroan_Asset_Clip.clipName) as AudioClip;
				audioE2_5_SlugQueenGroan_Asset.volume = e2_5_SlugQueenGroan_Asset_Clip.volume * busVolume;
				groanVolume = e2_5_SlugQueenGroan_Asset_Clip.volume;
				audioE2_5_SlugQueenGroan_Asset.pitch = e2_5_SlugQueenGroan_Asset_Clip.pitch * busPitch;
				pitch = e2_5_SlugQueenGroan_Asset_Clip.pitch;
				audioE2_5_SlugQueenGroan_Asset.loop = e2_5_SlugQueenGroan_Asset_Clip.loop;
				audioE2_5_SlugQueenGroan_Asset.Play();
	        }



			// Calls a method of this name on every component of this GameObject, such as an
			// E2_5_SlugQueenIdle, to stop its idle source; DontRequireReceiver avoids an error
			// when no component has it.
			gameObject.SendMessage ("audioE2_5_SlugQueenIdle_Asset_Stop",SendMessageOptions.DontRequireReceiver);

			}
       }
	public void audioE2_5_SlugQueenExplode_Asset_Stop(){
		if (audioE2_5_SlugQueenExplode_Asset != null) {
			audioE2_5_SlugQueenExplode_Asset.Stop ();
		}
	}
	/// <summary>
	/// Lowers volume by deltaTime/speed each frame, in scaled time, so a full fade from 1 takes
	/// speed seconds. For example, speed 2 with 0.02 s frames drops 0.01 per frame, so 0.4 reaches
	/// zero in 40 frames, and the source then stops.
	/// </summary>
	public IEnumerator _audioE2_5_SlugQueenExplode_Asset_Stop(float speed){
		float startVol = audioE2_5_SlugQueenExplode_Asset.volume;
		while (audioE2_5_SlugQueenExplode_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
			audioE2_5_SlugQueenExplode_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenExplode_Asset.Stop ();
	}
	public void audioE2_5_SlugQueenGroan_Asset_Stop(){
		if (audioE2_5_SlugQueenGroan_Asset != null) {
			audioE2_5_SlugQueenGroan_Asset.Stop ();
		}
	}
	public IEnumerator _audioE2_5_SlugQueenGroan_Asset_Stop(float speed){
		float startVol = audioE2_5_SlugQueenGroan_Asset.volume;
		while (audioE2_5_SlugQueenGroan_Asset.volume != 0) {
			startVol = Mathf.MoveTowards (startVol, 0, Time.deltaTime * (1.0f/speed));
			audioE2_5_SlugQueenGroan_Asset.volume = startVol;
			yield return null;
		}
		audioE2_5_SlugQueenGroan_Asset.Stop ();
	}


		/// <summary>
		/// Waits delay seconds of scaled game time, then starts s.
		/// </summary>
		public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
		{
			yield return new WaitForSeconds(delay);
			s.Play ();
		}



		/// <summary>
		/// Both sources get the new bus pitch times the single stored pitch field, and busPitch is
		/// kept so PlayEvent applies it to clips loaded later.
		/// </summary>
		public void AdjustPitchFromBus(float newPitch)
		{
			if (audioE2_5_SlugQueenExplode_Asset != null) {
				audioE2_5_SlugQueenExplode_Asset.pitch = newPitch * pitch;
			}
			if (audioE2_5_SlugQueenGroan_Asset != null) {
				audioE2_5_SlugQueenGroan_Asset.pitch = newPitch * pitch;
			}
			busPitch = newPitch;
		}
		/// <summary>
		/// Each source is rescaled from its own stored clip volume: bus 0.5 with volume 0.8 and
		/// groanVolume 1 gives 0.4 and 0.5.
		/// </summary>
		public void AdjustVolumeFromBus(float newVolume)
		{
			if (audioE2_5_SlugQueenExplode_Asset != null) {
				audioE2_5_SlugQueenExplode_Asset.volume = newVolume * volume;
			}
			if (audioE2_5_SlugQueenGroan_Asset != null) {
				audioE2_5_SlugQueenGroan_Asset.volume = newVolume * groanVolume;
			}
			busVolume = newVolume;
		}


		public void StateUpdated(string group, string state){
			// Acts only on this component's group and on a state different from the last one, so
			// repeating the current state does nothing.
			if(stateGroupName == group && lastSavedState != state){
				// The fade-out starts first because it runs to its first yield at once. That lets
				// it copy the explode source's clip, position, volume and pitch before the fade-in
				// replaces them.
				StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
				StartCoroutine(CreateNewStateAtSource1AndFadeIn());
				lastSavedState = state;
			}
		}


		/// <summary>
		/// The fade time comes from the asset's fade-in setting. Volume falls linearly in real
		/// time, unaffected by Time.timeScale. Lerp clamps t at 1, so the volume reaches zero once
		/// fadeTime seconds have passed.
		/// </summary>
		private IEnumerator ShiftAudioSource1ToSource2AndFadeOut(){
			float fadeTime = E2_5_SlugQueenExplode_Asset.ReturnFadeInTime();

			AudioSource source2 = gameObject.AddComponent<AudioSource>();
			source2.clip = audioE2_5_SlugQueenExplode_Asset.clip;
			source2.Play();
			// Position is set after Play so that the copy continues from where the explode source
			// was.
			source2.time = audioE2_5_SlugQueenExplode_Asset.time;
			source2.volume = audioE2_5_SlugQueenExplode_Asset.volume;
			source2.pitch = audioE2_5_SlugQueenExplode_Asset.pitch;

			float startTime = Time.realtimeSinceStartup;
			float startVolume = source2.volume;

			while(source2.volume > 0){
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				source2.volume = Mathf.Lerp(startVolume, 0f, t);
				yield return null;
			}

			// Only the temporary copy is removed; the explode source stays on the GameObject.
			Destroy(source2);
		}

		private IEnumerator CreateNewStateAtSource1AndFadeIn(){
			WwiseClipInfo info = E2_5_SlugQueenExplode_Asset.ReturnClip();


			// With a real clip, the source restarts silent on the new clip and rises linearly to
			// clip volume times bus volume. For example, a target of 0.4 with fadeTime 2 gives 0.1
			// after 0.5 seconds.
			if(info.clipName != "NULL"){
				volume = info.volume;
				float fadeTime = E2_5_SlugQueenExplode_Asset.ReturnFadeInTime();
				float targetVolume = volume * busVolume;

				audioE2_5_SlugQueenExplode_Asset.volume = 0f;
				audioE2_5_SlugQueenExplode_Asset.clip = Resources.Load("SFX/"+info.clipName) as AudioClip;

				audioE2_5_SlugQueenExplode_Asset.Play();

				float startTime = Time.realtimeSinceStartup;

				while(audioE2_5_SlugQueenExplode_Asset.volume < targetVolume){
					float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
					audioE2_5_SlugQueenExplode_Asset.volume = Mathf.Lerp(0f,targetVolume, t);
					yield return null;

				}
				audioE2_5_SlugQueenExplode_Asset.volume = targetVolume;
			}else{
				// Without a clip the source is silenced, and the zero stored volume keeps it
				// silent under later bus changes, since the bus value is multiplied by 0.
				audioE2_5_SlugQueenExplode_Asset.volume = 0f;
				volume = 0f;
			}



		}

    }
