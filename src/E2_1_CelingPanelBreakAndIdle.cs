/*
 * Plays a ceiling-panel clip and a wire-spark clip together from one game object, each loaded from
 * the clip info of its own asset class. Volume and pitch changes arrive through the ceiling-panel
 * asset's bus only. Awake builds both sources, subscribes to that bus and, if the panel asset
 * names a state group, to state notifications. PlayEvent then starts the panel clip and the spark
 * clip in that order. Bus handlers rescale each source from stored base values, and a state change
 * crossfades the panel clip through a temporary copy. Each source has its own immediate stop and
 * gradual-fade stop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drives two sources on one game object. Both share one bus subscription and one pitch factor,
/// each keeps its own volume, and only the first source takes part in state crossfades.
/// </summary>
public class E2_1_CelingPanelBreakAndIdle : AudioEvent
{
	
	/// <summary>
	/// Every Awake replaces this, so it names the most recently awakened instance.
	/// </summary>
	public static E2_1_CelingPanelBreakAndIdle instance;
	/// <summary>
	/// Must be true before PlayEvent loads anything; Awake sets it right before its own call.
	/// </summary>
	public bool init = false;
	
	AudioSource audioE2_1_CelingPanelBreakAndIdle_Asset;
	AudioSource audioE2_1_WireSpark_loop_Asset;
	
	
	public string stateGroupName = string.Empty;
	public string lastSavedState = string.Empty;
	/// <summary>
	/// Base volume of the ceiling-panel source, replaced by the crossfade and used by
	/// AdjustVolumeFromBus.
	/// </summary>
	float volume = 1;
	/// <summary>
	/// Base volume of the wire-spark source, set only by PlayEvent, so crossfades never change it.
	/// </summary>
	float wireSparkVolume = 1;
	float busVolume = 1;
	float pitch = 1;
	float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioE2_1_CelingPanelBreakAndIdle_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_1_CelingPanelBreakAndIdle_Asset.maxDistance = E2_1_CelingPanelBreakAndIdle_Asset.ReturnAttenuation();
		audioE2_1_CelingPanelBreakAndIdle_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_1_CelingPanelBreakAndIdle_Asset.spread = 20;
		audioE2_1_CelingPanelBreakAndIdle_Asset.playOnAwake = false;
		audioE2_1_WireSpark_loop_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_1_WireSpark_loop_Asset.maxDistance = E2_1_WireSpark_loop_Asset.ReturnAttenuation();
		audioE2_1_WireSpark_loop_Asset.rolloffMode = AudioRolloffMode.Custom;
		audioE2_1_WireSpark_loop_Asset.spread = 20;
		audioE2_1_WireSpark_loop_Asset.playOnAwake = false;
		// Only the ceiling-panel asset's bus is subscribed, and its events rescale both sources.
		AudioBus ourBus = E2_1_CelingPanelBreakAndIdle_Asset.ReturnBusInstance();
		ourBus.OnVolumeAdjustment += AdjustVolumeFromBus;
		ourBus.OnPitchAdjustment += AdjustPitchFromBus;
		stateGroupName = E2_1_CelingPanelBreakAndIdle_Asset.ReturnStateGroupName();
		// A non-empty group from the panel asset enables crossfades under the fixed group name
		// below. Looping is turned on only for the panel source, and PlayEvent may still replace
		// that with the clip info's flag.
		if (stateGroupName != string.Empty)
		{
			stateGroupName = "E2_1_CelingPanelBreakAndIdle";
			audioE2_1_CelingPanelBreakAndIdle_Asset.loop = true;
			AudioWrapper.OnStateChange += StateUpdated;
		}
		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		// Mirrors the Awake subscriptions. The state handler is removed even when it was never
		// added, which has no effect on a C# event.
		AudioBus ourBus = E2_1_CelingPanelBreakAndIdle_Asset.ReturnBusInstance();
		ourBus.OnVolumeAdjustment -= AdjustVolumeFromBus;
		ourBus.OnPitchAdjustment -= AdjustPitchFromBus;
		AudioWrapper.OnStateChange -= StateUpdated;
	}
	
	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo t1 = E2_1_CelingPanelBreakAndIdle_Asset.ReturnClip();
			// "NULL" marks a missing clip; the panel source is then left without a clip, and the
			// spark clip is still processed.
			if (t1.clipName != "NULL")
			{
				lastSavedState = t1.initialStateName;
				audioE2_1_CelingPanelBreakAndIdle_Asset.clip = Resources.Load("SFX/" + t1.clipName) as AudioClip;
				// The panel level is its clip volume times the current bus volume, for example 0.7
				// × 0.5 = 0.35.
				audioE2_1_CelingPanelBreakAndIdle_Asset.volume = t1.volume * busVolume;
				volume = t1.volume;
				audioE2_1_CelingPanelBreakAndIdle_Asset.pitch = t1.pitch * busPitch;
				pitch = t1.pitch;
				audioE2_1_CelingPanelBreakAndIdle_Asset.loop = t1.loop;
				audioE2_1_CelingPanelBreakAndIdle_Asset.Play();
			}
			// The second clip runs after the first, so its state name overwrites the one stored
			// for the first.
			WwiseClipInfo t2 = E2_1_WireSpark_loop_Asset.ReturnClip();
			if (t2.clipName != "NULL")
			{
				lastSavedState = t2.initialStateName;
				audioE2_1_WireSpark_loop_Asset.clip = Resources.Load("SFX/" + t2.clipName) as AudioClip;
				// The spark source uses the same bus volume but its own base, for example 0.4 ×
				// 0.5 = 0.2.
				audioE2_1_WireSpark_loop_Asset.volume = t2.volume * busVolume;
				wireSparkVolume = t2.volume;
				audioE2_1_WireSpark_loop_Asset.pitch = t2.pitch * busPitch;
				// If both clips exist, the spark clip's pitch becomes the stored base, while the
				// panel source keeps the pitch set from its own clip until the next bus pitch
				// change.
				pitch = t2.pitch;
				audioE2_1_WireSpark_loop_Asset.loop = t2.loop;
				audioE2_1_WireSpark_loop_Asset.Play();
			}
		}
	}
	
	public void audioE2_1_CelingPanelBreakAndIdle_Asset_Stop()
	{
		if (audioE2_1_CelingPanelBreakAndIdle_Asset != null)
		{
			audioE2_1_CelingPanelBreakAndIdle_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Volume falls by deltaTime / speed each frame, so speed is the seconds for a fall from 1 to
	/// 0; from 0.35 with speed 2 it takes about 0.7 seconds. The fade stalls while Time.timeScale
	/// is zero, because deltaTime is scaled.
	/// </summary>
	public IEnumerator _audioE2_1_CelingPanelBreakAndIdle_Asset_Stop(float speed)
	{
		float startVol = audioE2_1_CelingPanelBreakAndIdle_Asset.volume;
		while (audioE2_1_CelingPanelBreakAndIdle_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
			audioE2_1_CelingPanelBreakAndIdle_Asset.volume = startVol;
			yield return null;
		}
		audioE2_1_CelingPanelBreakAndIdle_Asset.Stop();
	}
	/// <summary>
	/// Stops the spark source at once and leaves the panel source playing.
	/// </summary>
	public void audioE2_1_WireSpark_loop_Asset_Stop()
	{
		if (audioE2_1_WireSpark_loop_Asset != null)
		{
			audioE2_1_WireSpark_loop_Asset.Stop();
		}
	}
	
	/// <summary>
	/// Same fade rule as the panel version but on the spark source only, so stopping one leaves the
	/// other at its level.
	/// </summary>
	public IEnumerator _audioE2_1_WireSpark_loop_Asset_Stop(float speed)
	{
		float startVol = audioE2_1_WireSpark_loop_Asset.volume;
		while (audioE2_1_WireSpark_loop_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol, 0, Time.deltaTime * (1f / speed));
			audioE2_1_WireSpark_loop_Asset.volume = startVol;
			yield return null;
		}
		audioE2_1_WireSpark_loop_Asset.Stop();
	}
	
	/// <summary>
	/// Waits in scaled seconds and plays whichever source is passed in; it needs StartCoroutine to
	/// run.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
	}
	
	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_1_CelingPanelBreakAndIdle_Asset != null)
		{
			audioE2_1_CelingPanelBreakAndIdle_Asset.pitch = newPitch * pitch;
		}
		if (audioE2_1_WireSpark_loop_Asset != null)
		{
			// Both sources take the same stored pitch; if the panel clip had pitch 1.0 and the
			// spark clip 1.5, a bus pitch of 0.8 sets both to 1.2.
			audioE2_1_WireSpark_loop_Asset.pitch = newPitch * pitch;
		}
		busPitch = newPitch;
	}
	
	// Setting the volume of Audio Source from the volume set from the bus instance
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_1_CelingPanelBreakAndIdle_Asset != null)
		{
			audioE2_1_CelingPanelBreakAndIdle_Asset.volume = newVolume * volume;
		}
		if (audioE2_1_WireSpark_loop_Asset != null)
		{
			// The spark source keeps its own base, so a bus volume of 0.5 gives the panel 0.5 ×
			// volume and the spark 0.5 × wireSparkVolume.
			audioE2_1_WireSpark_loop_Asset.volume = newVolume * wireSparkVolume;
		}
		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// The saved state may have come from the spark clip's info, since PlayEvent writes it
		// last. A crossfade runs only when the incoming state differs from that value.
		if (stateGroupName == group && lastSavedState != state)
		{
			// Starting the fade-out first lets it copy the panel clip, position, volume and pitch
			// before the fade-in coroutine swaps the clip during its synchronous first step.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());
			lastSavedState = state;
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_1_CelingPanelBreakAndIdle_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_1_CelingPanelBreakAndIdle_Asset.clip;
		source2.Play();
		// Position is copied after Play so the outgoing copy continues from the same point in the
		// clip.
		source2.time = audioE2_1_CelingPanelBreakAndIdle_Asset.time;
		source2.volume = audioE2_1_CelingPanelBreakAndIdle_Asset.volume;
		source2.pitch = audioE2_1_CelingPanelBreakAndIdle_Asset.pitch;        
		
		
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while (source2.volume > 0)
		{
			// Unscaled time divided by fadeTime, clamped by Lerp. With fadeTime 2 and a start
			// volume of 0.35, the copy is at 0.175 after 1 second and silent after 2 seconds.
			float t = (Time.realtimeSinceStartup-startTime)/fadeTime;        
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		// Removing the copy once it is silent leaves the panel and spark sources as the only
		// permanent ones.
		Destroy(source2);
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_1_CelingPanelBreakAndIdle_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			volume = info.volume;
			float fadeTime = E2_1_CelingPanelBreakAndIdle_Asset.ReturnFadeInTime();
			// The target uses the new panel base times the current bus volume. The spark source is
			// untouched by this fade.
			float targetVolume = volume * busVolume;
			audioE2_1_CelingPanelBreakAndIdle_Asset.volume = 0;
			audioE2_1_CelingPanelBreakAndIdle_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_1_CelingPanelBreakAndIdle_Asset.Play();
			
			float startTime = Time.realtimeSinceStartup;
			// Volume rises with the same clamped fraction, so the loop exits when it reaches the
			// target, and at once if the target is 0.
			while (audioE2_1_CelingPanelBreakAndIdle_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup-startTime)/fadeTime;        
				audioE2_1_CelingPanelBreakAndIdle_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			audioE2_1_CelingPanelBreakAndIdle_Asset.volume = targetVolume;
		}
		else 
		{
			// A missing clip mutes the panel source, and its zero base keeps bus changes from
			// raising it; the spark source continues at its own level.
			audioE2_1_CelingPanelBreakAndIdle_Asset.volume = 0;
			volume = 0;
		}
	}
}
