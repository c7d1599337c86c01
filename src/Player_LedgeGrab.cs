/*
 * Plays the Player_LedgeGrab_Asset sound on an AudioSource that this component creates in Awake.
 * The effective volume and pitch are the clip's values times the bus's values. The bus events keep
 * the source in step with the bus, and AudioWrapper state notifications, wired only when the asset
 * has a state group, trigger a crossfade. In that crossfade, a temporary source fades the old clip
 * out while the main source fades a newly fetched clip in, both over the asset's fade time. init
 * gates PlayEvent until Awake has finished its setup, and OnDestroy unsubscribes the handlers.
 */
using UnityEngine;
using System.Collections;
public class Player_LedgeGrab : AudioEvent
{
	/// <summary>
	/// Holds the last instance whose Awake ran.
	/// </summary>
	public static Player_LedgeGrab instance;
	public bool init;

	AudioSource audioPlayer_LedgeGrab_Asset;
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// These four values are combined as clip × bus whenever volume or pitch is applied from
	/// PlayEvent or the bus handlers.
	/// </summary>
	float volume = 1f, busVolume = 1f, pitch = 1f, busPitch = 1f;

	public void Awake()
	{
		instance = this;

		//Add audio source for Player_LedgeGrab asset
		audioPlayer_LedgeGrab_Asset = gameObject.AddComponent<AudioSource>();
		// maxDistance bounds the custom rolloff curve used by this source.
		audioPlayer_LedgeGrab_Asset.maxDistance = Player_LedgeGrab_Asset.ReturnAttenuation();
		audioPlayer_LedgeGrab_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioPlayer_LedgeGrab_Asset.spread = 20f;
		audioPlayer_LedgeGrab_Asset.playOnAwake = false;

		AudioBus audioBus_Player_LedgeGrab_Asset = Player_LedgeGrab_Asset.ReturnBusInstance();

		//Register to changes in parameters
		audioBus_Player_LedgeGrab_Asset.OnVolumeAdjustment += AdjustVolumeFromBus;
		audioBus_Player_LedgeGrab_Asset.OnPitchAdjustment += AdjustPitchFromBus;


		//Set state group if there is one saved
		stateGroupName = Player_LedgeGrab_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			// The group is replaced with this class's name, so only notifications for that name
			// reach the crossfade.
			stateGroupName = "Player_LedgeGrab";
			audioPlayer_LedgeGrab_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}

		// This flag must be set before PlayEvent, which returns without doing anything while it is
		// false.
		init = true;

		//Play if you should start playing
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus audioBus_Player_LedgeGrab_Asset = Player_LedgeGrab_Asset.ReturnBusInstance();
		audioBus_Player_LedgeGrab_Asset.OnVolumeAdjustment -= AdjustVolumeFromBus;
		audioBus_Player_LedgeGrab_Asset.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}

	public override void PlayEvent()
	{
		//Play on awake
		if(init)
		{
			WwiseClipInfo play_Player_LedgeGrab_Asset = Player_LedgeGrab_Asset.ReturnClip();
			// The "NULL" clip name marks an empty entry, and nothing is loaded or played for it.
			if(play_Player_LedgeGrab_Asset.clipName != "NULL")
			{
				// Stores the initial state so a later notification for the same state is treated
				// as no change.
				lastSavedState = play_Player_LedgeGrab_Asset.initialStateName;

				audioPlayer_LedgeGrab_Asset.clip = Resources.Load("SFX/" + play_Player_LedgeGrab_Asset.clipName) as AudioClip;
				// Example: clip 1.0 with bus 0.7 gives 0.7 on the source. The stored volume stays
				// 1.0.
				audioPlayer_LedgeGrab_Asset.volume = play_Player_LedgeGrab_Asset.volume * busVolume;
				volume = play_Player_LedgeGrab_Asset.volume;
				audioPlayer_LedgeGrab_Asset.pitch = play_Player_LedgeGrab_Asset.pitch * busPitch;
				pitch = play_Player_LedgeGrab_Asset.pitch;
				audioPlayer_LedgeGrab_Asset.loop = play_Player_LedgeGrab_Asset.loop;
				audioPlayer_LedgeGrab_Asset.Play();
			}
		}
	}

	public void audioPlayer_LedgeGrab_Asset_Stop()
	{
		if(audioPlayer_LedgeGrab_Asset != null)
		{
			audioPlayer_LedgeGrab_Asset.Stop();
		}
	}

	public IEnumerator _audioPlayer_LedgeGrab_Asset_Stop(float speed)
	{
		 // Fades by deltaTime / speed per frame until the volume is exactly 0, then stops the
		 // source. A volume of 1 with speed 1 takes about one second.
		 float startVol = audioPlayer_LedgeGrab_Asset.volume;
		 while (audioPlayer_LedgeGrab_Asset.volume != 0)
		 {
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1 / speed));
			audioPlayer_LedgeGrab_Asset.volume = startVol;
			yield return null;
		 }

		 audioPlayer_LedgeGrab_Asset.Stop();
	}

	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		// The wait uses scaled time, so it does not advance while Time.timeScale is 0.
		yield return new WaitForSeconds(delay);
		s.Play();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if(audioPlayer_LedgeGrab_Asset != null)
		{
			// The source pitch becomes the bus pitch times the clip pitch. The bus value is saved
			// for PlayEvent even when the source is absent.
			audioPlayer_LedgeGrab_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;

	}

	public void AdjustVolumeFromBus(float newVolume)
	{
		if(audioPlayer_LedgeGrab_Asset != null)
		{
			// Multiplying by the stored clip volume, rather than the source's current volume,
			// keeps repeated bus changes from compounding.
			audioPlayer_LedgeGrab_Asset.volume = newVolume * volume;
		}

		busVolume = newVolume;

	}



	public void StateUpdated(string group, string state)
	{
		// The crossfade runs only for this class's group and only when the state differs from
		// lastSavedState.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());

			// Both coroutines start in the same frame; the fade-out must start first so that it
			// captures the old clip before this one replaces it.
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			lastSavedState = state;
		}
	}

	//Fades out source2
	//Changes the current one to source 1 to play
	//Resets source1 and plays
	//Fades in source1
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// Both halves of the crossfade use the asset's fade-in time.
		float fadeTime = Player_LedgeGrab_Asset.ReturnFadeInTime();

		AudioSource source2 = gameObject.AddComponent<AudioSource>();

		//Put this at the same position :0
		source2.clip = audioPlayer_LedgeGrab_Asset.clip;
		source2.Play();
		// Copying time, volume and pitch makes the copy continue seamlessly from where the main
		// source was.
		source2.time = audioPlayer_LedgeGrab_Asset.time;
		source2.volume = audioPlayer_LedgeGrab_Asset.volume;
		source2.pitch = audioPlayer_LedgeGrab_Asset.pitch;

		//Fade out
		float startTime = Time.realtimeSinceStartup;
		// Driven by real time: with a start volume of 0.5 and a fadeTime of 1, the copy is at 0.25
		// after half a second and is destroyed once it reaches 0.
		float startVolume = source2.volume;

		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

			source2.volume = Mathf.Lerp(startVolume, 0f, t);

			yield return null;
		}


		Destroy(source2);
	}

	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		//Grab a new state to play
		WwiseClipInfo playInfo = Player_LedgeGrab_Asset.ReturnClip();

		//If there's a clip get all of its info, otherwise just stop it playing
		if(playInfo.clipName != "NULL")
		{
			// The stored volume is updated so bus changes after the state switch scale the new
			// clip. The pitch field is left unchanged.
			volume = playInfo.volume;

			float fadeTime = Player_LedgeGrab_Asset.ReturnFadeInTime();
			// The target already includes the current bus volume. Example: clip 0.8 × bus 0.5
			// gives 0.4.
			float targetVolume = volume * busVolume;

			audioPlayer_LedgeGrab_Asset.volume = 0f;
			audioPlayer_LedgeGrab_Asset.clip = Resources.Load("SFX/" + playInfo.clipName) as AudioClip;
			audioPlayer_LedgeGrab_Asset.Play();

			//Fade in
			float startTime = Time.realtimeSinceStartup;

			// Each frame sets the volume from real elapsed time, so a bus change during the fade
			// lasts only until the next frame.
			while(audioPlayer_LedgeGrab_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;

				audioPlayer_LedgeGrab_Asset.volume = Mathf.Lerp(0f, targetVolume, t);

				yield return null;
			}

			audioPlayer_LedgeGrab_Asset.volume = targetVolume;
		}
		else
		{
			// An empty clip entry leaves the source silent but still playing. Zeroing the stored
			// volume keeps bus changes from raising it.
			audioPlayer_LedgeGrab_Asset.volume = 0f;
			volume = 0f;
		}
	}
}
