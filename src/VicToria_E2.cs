/*
 * Defines four near-identical Unity components, each adding its own AudioSource in Awake,
 * configuring it from a matching static asset class and then playing that asset's clip, loaded
 * from Resources under "SFX/". Each keeps the clip's own volume and pitch apart from the last bus
 * values, so a bus event or a replay can recompute the source as clip value times bus value. When
 * the asset names a state group, the component follows AudioWrapper state changes with a
 * crossfade: a temporary copy of the source fades out while the main source reloads its clip and
 * fades in. The last component drives a second, delayed source, and the third sends a stop message
 * that the last one's loop-stop method can answer.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Plays one clip for its asset and follows bus and state updates; PlayEvent does nothing until
/// Awake has set init, and Awake itself ends by calling it.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class E2_3_EscapeDroidClimbLadder : AudioEvent
{
	
	/// <summary>
	/// Holds whichever instance of this type ran Awake last; a later instance replaces the
	/// reference.
	/// </summary>
	public static E2_3_EscapeDroidClimbLadder instance;
	
	public bool init = false;
	
	/// <summary>
	/// Created by AddComponent in Awake, so it is a separate source from any AudioSource already on
	/// the GameObject, and only this one is driven here.
	/// </summary>
	private AudioSource audioE2_3_EscapeDroidClimbLadder_Asset;
	
	/// <summary>
	/// Empty means the component ignores state changes; otherwise Awake replaces the asset's name
	/// with the class name, and StateUpdated matches incoming groups against that.
	/// </summary>
	public string stateGroupName = string.Empty;
	
	/// <summary>
	/// The state now playing; StateUpdated skips a change to the same state.
	/// </summary>
	public string lastSavedState = string.Empty;
	
	/// <summary>
	/// Unscaled clip volume; bus updates multiply this stored value afresh instead of compounding
	/// onto the source's current volume.
	/// </summary>
	private float volume = 1;
	
	/// <summary>
	/// Last bus volume, applied when PlayEvent or the fade-in sets a new clip volume.
	/// </summary>
	private float busVolume = 1;
	
	private float pitch = 1;
	
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioE2_3_EscapeDroidClimbLadder_Asset = this.gameObject.AddComponent<AudioSource> ();
		// With linear rolloff the source falls off in a straight line and is silent beyond this
		// distance.
		audioE2_3_EscapeDroidClimbLadder_Asset.maxDistance = E2_3_EscapeDroidClimbLadder_Asset.ReturnAttenuation();
		audioE2_3_EscapeDroidClimbLadder_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_EscapeDroidClimbLadder_Asset.spread = 20;
		audioE2_3_EscapeDroidClimbLadder_Asset.playOnAwake = false;
		
		var temp = E2_3_EscapeDroidClimbLadder_Asset.ReturnBusInstance();
		// Subscribed once per Awake and removed in OnDestroy.
		temp.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		temp.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		stateGroupName = E2_3_EscapeDroidClimbLadder_Asset.ReturnStateGroupName();
		// Any non-empty group from the asset turns looping on and subscribes to state changes;
		// without a group only the bus events are followed.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_EscapeDroidClimbLadder";
			audioE2_3_EscapeDroidClimbLadder_Asset.loop = true;
			AudioWrapper.OnStateChange +=new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		init = true;
		
		// Runs after init is set, so the clip starts as soon as the component wakes.
		PlayEvent ();
	}

	/// <summary>
	/// Removes all three handlers; removing the state handler when Awake never added it, because no
	/// group was set, has no effect.
	/// </summary>
	public void OnDestroy()
	{
		var temp = E2_3_EscapeDroidClimbLadder_Asset.ReturnBusInstance();
		temp.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		temp.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -=new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}
		
	override public void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo temp = E2_3_EscapeDroidClimbLadder_Asset.ReturnClip();
			// The literal "NULL" marks an entry with no clip; then nothing is loaded, rescaled or
			// played.
			if(temp.clipName != "NULL")
			{
				// if we're using states then start the event with whatever initial state is specified in the xml
				lastSavedState = temp.initialStateName;
				// load in the clip from the game's resources directory
				audioE2_3_EscapeDroidClimbLadder_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
				audioE2_3_EscapeDroidClimbLadder_Asset.volume = temp.volume*busVolume;
				volume = temp.volume;
				// Example: clip pitch 1.2 with a bus pitch of 0.5 gives 0.6 on the source, while
				// 1.2 is kept in pitch for later bus changes.
				audioE2_3_EscapeDroidClimbLadder_Asset.pitch = temp.pitch*busPitch;
				pitch = temp.pitch;
				// Replaces the loop flag Awake set for state groups with the clip's own setting,
				// since this runs after that assignment.
				audioE2_3_EscapeDroidClimbLadder_Asset.loop = temp.loop;
				audioE2_3_EscapeDroidClimbLadder_Asset.Play();
			}
			
		}
	}
	
	public void audioE2_3_EscapeDroidClimbLadder_Asset_Stop()
	{
		if(audioE2_3_EscapeDroidClimbLadder_Asset!=null)
		{
			audioE2_3_EscapeDroidClimbLadder_Asset.Stop ();
			
		}
	}
	
	/// <summary>
	/// Coroutine that lowers the volume by deltaTime/speed each frame, so speed is the seconds
	/// needed to fall one full unit: from 0.5 with speed 2 it takes one second. MoveTowards lands
	/// exactly on 0, which ends the loop before Stop.
	/// </summary>
	public IEnumerator _audioE2_3_EscapeDroidClimbLadder_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_EscapeDroidClimbLadder_Asset.volume;
		while(audioE2_3_EscapeDroidClimbLadder_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1/speed));
			audioE2_3_EscapeDroidClimbLadder_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_EscapeDroidClimbLadder_Asset.Stop ();
	}
	
	
	/// <summary>
	/// WaitForSeconds counts scaled game time, so the start follows Time.timeScale.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	/// <summary>
	/// The source's pitch is recomputed from the stored clip pitch, and the bus value is kept so
	/// PlayEvent can apply it to the next clip.
	/// </summary>
	public void AdjustPitchFromBus( float newPitch)
	{
		if(audioE2_3_EscapeDroidClimbLadder_Asset != null)
		{
			audioE2_3_EscapeDroidClimbLadder_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus( float newVolume)
	{
		if(audioE2_3_EscapeDroidClimbLadder_Asset != null)
		{
			audioE2_3_EscapeDroidClimbLadder_Asset.volume = newVolume*volume;
		}

		busVolume = newVolume;
	}
	
	/// <summary>
	/// Both coroutines start in the same frame, and the order matters: StartCoroutine runs the
	/// first one up to its first yield, so the copy takes the old clip, position and volume before
	/// the second one reloads the main source.
	/// </summary>
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
			
		}
	}
	
	/// <summary>
	/// Uses the asset's fade-in time for the fade-out too, so both halves of the crossfade last
	/// equally long; realtimeSinceStartup keeps the fade running under any time scale.
	/// </summary>
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_EscapeDroidClimbLadder_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_EscapeDroidClimbLadder_Asset.clip;
		source2.Play ();
		source2.time = audioE2_3_EscapeDroidClimbLadder_Asset.time;
		source2.volume = audioE2_3_EscapeDroidClimbLadder_Asset.volume;
		source2.pitch = audioE2_3_EscapeDroidClimbLadder_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// t is elapsed real seconds over fadeTime: with fadeTime 2, one second in gives t 0.5
			// and half the start volume. Lerp clamps t at 1, so the volume reaches 0 and the loop
			// exits.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t);
			yield return null;
		}
		// Removes the temporary copy once silent, leaving only the main source.
		Destroy(source2);
		
	}
	
	/// <summary>
	/// Reads the asset's clip again and restarts the main source from volume 0 toward clip volume
	/// times bus volume; pitch and loop keep the values they already had.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo temp = E2_3_EscapeDroidClimbLadder_Asset.ReturnClip();
		if(temp.clipName != "NULL")
		{
			volume = temp.volume;
			float fadeTime = E2_3_EscapeDroidClimbLadder_Asset.ReturnFadeInTime();
			float targetVolume = volume*busVolume;
			audioE2_3_EscapeDroidClimbLadder_Asset.volume = 0;
			audioE2_3_EscapeDroidClimbLadder_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
			audioE2_3_EscapeDroidClimbLadder_Asset.Play ();
			float startTime = Time.realtimeSinceStartup;
			// Because Lerp clamps t at 1 the volume reaches targetVolume and the loop ends; a
			// target of 0 skips the loop entirely.
			while(audioE2_3_EscapeDroidClimbLadder_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_EscapeDroidClimbLadder_Asset.volume = Mathf.Lerp (0,targetVolume,t);
				yield return null;
				
			}
			audioE2_3_EscapeDroidClimbLadder_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip the main source is silenced and the stored volume zeroed, so later bus
			// updates keep it at 0.
			audioE2_3_EscapeDroidClimbLadder_Asset.volume = 0;
			volume = 0;
		}
	}

}
/// <summary>
/// Same flow as E2_3_EscapeDroidClimbLadder, reading E2_3_EscapeRaiseLadder_Asset and matching the
/// group name "E2_3_EscapeRaiseLadder".
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class E2_3_EscapeRaiseLadder : AudioEvent
{
	
	public static E2_3_EscapeRaiseLadder instance;
	
	public bool init = false;
	
	private AudioSource audioE2_3_EscapeRaiseLadder_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1;
	
	private float busVolume = 1;
	
	private float pitch = 1;
	
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioE2_3_EscapeRaiseLadder_Asset = this.gameObject.AddComponent<AudioSource> ();
		// Attenuation distance comes from this class's own asset, so each event sets its own
		// range.
		audioE2_3_EscapeRaiseLadder_Asset.maxDistance = E2_3_EscapeRaiseLadder_Asset.ReturnAttenuation();
		audioE2_3_EscapeRaiseLadder_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_EscapeRaiseLadder_Asset.spread = 20;
		audioE2_3_EscapeRaiseLadder_Asset.playOnAwake = false;
		
		var temp = E2_3_EscapeRaiseLadder_Asset.ReturnBusInstance();
		temp.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		temp.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		stateGroupName = E2_3_EscapeRaiseLadder_Asset.ReturnStateGroupName();
		// Only a non-empty group from the asset enables looping and the state subscription; the
		// stored name then becomes the class name.
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_EscapeRaiseLadder";
			audioE2_3_EscapeRaiseLadder_Asset.loop = true;
			AudioWrapper.OnStateChange +=new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		init = true;
		
		PlayEvent ();
	}
		
	override public void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo temp = E2_3_EscapeRaiseLadder_Asset.ReturnClip();
			if(temp.clipName != "NULL")
			{
				// if we're using states then start the event with whatever initial state is specified in the xml
				lastSavedState = temp.initialStateName;
				// load in the clip from the game's resources directory
				audioE2_3_EscapeRaiseLadder_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
				audioE2_3_EscapeRaiseLadder_Asset.volume = temp.volume*busVolume;
				volume = temp.volume;
				audioE2_3_EscapeRaiseLadder_Asset.pitch = temp.pitch*busPitch;
				pitch = temp.pitch;
				// The clip's loop setting wins over the looping Awake turned on for a state group.
				audioE2_3_EscapeRaiseLadder_Asset.loop = temp.loop;
				audioE2_3_EscapeRaiseLadder_Asset.Play();
			}
			
		}
	}
	
	public void audioE2_3_EscapeRaiseLadder_Asset_Stop()
	{
		if(audioE2_3_EscapeRaiseLadder_Asset!=null)
		{
			audioE2_3_EscapeRaiseLadder_Asset.Stop ();
			
		}
	}
	
	public IEnumerator _audioE2_3_EscapeRaiseLadder_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_EscapeRaiseLadder_Asset.volume;
		// Ends only when the volume reaches 0, which MoveTowards guarantees for a positive speed
		// before the source is stopped.
		while(audioE2_3_EscapeRaiseLadder_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1/speed));
			audioE2_3_EscapeRaiseLadder_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_EscapeRaiseLadder_Asset.Stop ();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	public void AdjustPitchFromBus( float newPitch)
	{
		if(audioE2_3_EscapeRaiseLadder_Asset != null)
		{
			audioE2_3_EscapeRaiseLadder_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus( float newVolume)
	{
		if(audioE2_3_EscapeRaiseLadder_Asset != null)
		{
			// Example: bus volume 0.25 with a stored clip volume of 0.8 sets the source to 0.2.
			audioE2_3_EscapeRaiseLadder_Asset.volume = newVolume*volume;
		}

		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// A repeated state is ignored; a new one starts the fade-out copy before the reload so the
		// old sound is captured first.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
			
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_EscapeRaiseLadder_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_EscapeRaiseLadder_Asset.clip;
		source2.Play ();
		source2.time = audioE2_3_EscapeRaiseLadder_Asset.time;
		source2.volume = audioE2_3_EscapeRaiseLadder_Asset.volume;
		source2.pitch = audioE2_3_EscapeRaiseLadder_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Elapsed real time over fadeTime; with fadeTime 4, two seconds in gives half the
			// starting volume.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t);
			yield return null;
		}
		Destroy(source2);
		
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo temp = E2_3_EscapeRaiseLadder_Asset.ReturnClip();
		if(temp.clipName != "NULL")
		{
			volume = temp.volume;
			float fadeTime = E2_3_EscapeRaiseLadder_Asset.ReturnFadeInTime();
			float targetVolume = volume*busVolume;
			audioE2_3_EscapeRaiseLadder_Asset.volume = 0;
			audioE2_3_EscapeRaiseLadder_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
			audioE2_3_EscapeRaiseLadder_Asset.Play ();
			float startTime = Time.realtimeSinceStartup;
			// Rises from 0 to volume times busVolume; the final assignment below pins the exact
			// target.
			while(audioE2_3_EscapeRaiseLadder_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_EscapeRaiseLadder_Asset.volume = Mathf.Lerp (0,targetVolume,t);
				yield return null;
				
			}
			audioE2_3_EscapeRaiseLadder_Asset.volume = targetVolume;
		}
		else
		{
			audioE2_3_EscapeRaiseLadder_Asset.volume = 0;
			volume = 0;
		}
	}

}
/// <summary>
/// Same flow as the components above for E2_3_LadyAlmostHitByCars_Asset, with one addition: playing
/// it also asks the GameObject to stop the walking loop.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class E2_3_LadyAlmostHitByCars : AudioEvent
{
	
	public static E2_3_LadyAlmostHitByCars instance;
	
	public bool init = false;
	
	private AudioSource audioE2_3_LadyAlmostHitByCars_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1;
	
	private float busVolume = 1;
	
	private float pitch = 1;
	
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioE2_3_LadyAlmostHitByCars_Asset = this.gameObject.AddComponent<AudioSource> ();
		// Range taken from this class's asset; linear rolloff silences the source past it.
		audioE2_3_LadyAlmostHitByCars_Asset.maxDistance = E2_3_LadyAlmostHitByCars_Asset.ReturnAttenuation();
		audioE2_3_LadyAlmostHitByCars_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_LadyAlmostHitByCars_Asset.spread = 20;
		audioE2_3_LadyAlmostHitByCars_Asset.playOnAwake = false;
		
		var temp = E2_3_LadyAlmostHitByCars_Asset.ReturnBusInstance();
		temp.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		temp.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		stateGroupName = E2_3_LadyAlmostHitByCars_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_LadyAlmostHitByCars";
			audioE2_3_LadyAlmostHitByCars_Asset.loop = true;
			AudioWrapper.OnStateChange +=new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		init = true;
		
		PlayEvent ();
	}
		
	override public void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo temp = E2_3_LadyAlmostHitByCars_Asset.ReturnClip();
			if(temp.clipName != "NULL")
			{
				// if we're using states then start the event with whatever initial state is specified in the xml
				lastSavedState = temp.initialStateName;
				// load in the clip from the game's resources directory
				audioE2_3_LadyAlmostHitByCars_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
				audioE2_3_LadyAlmostHitByCars_Asset.volume = temp.volume*busVolume;
				volume = temp.volume;
				audioE2_3_LadyAlmostHitByCars_Asset.pitch = temp.pitch*busPitch;
				pitch = temp.pitch;
				audioE2_3_LadyAlmostHitByCars_Asset.loop = temp.loop;
				audioE2_3_LadyAlmostHitByCars_Asset.Play();
			}
			
// Sent on each PlayEvent once init is set, even when the clip is "NULL"; it reaches every
// component on this GameObject with a method of this name, such as E2_3_LadyBeginsWalk's loop
// stop, and DontRequireReceiver keeps it from raising an error when none exists.
SendMessage("audioE2_3_LadyBeginsWalkLoop_Asset_Stop", SendMessageOptions.DontRequireReceiver);
			
			
			
		}
	}
	
	public void audioE2_3_LadyAlmostHitByCars_Asset_Stop()
	{
		if(audioE2_3_LadyAlmostHitByCars_Asset!=null)
		{
			audioE2_3_LadyAlmostHitByCars_Asset.Stop ();
			
		}
	}
	
	public IEnumerator _audioE2_3_LadyAlmostHitByCars_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_LadyAlmostHitByCars_Asset.volume;
		while(audioE2_3_LadyAlmostHitByCars_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1/speed));
			audioE2_3_LadyAlmostHitByCars_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_LadyAlmostHitByCars_Asset.Stop ();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	public void AdjustPitchFromBus( float newPitch)
	{
		if(audioE2_3_LadyAlmostHitByCars_Asset != null)
		{
			audioE2_3_LadyAlmostHitByCars_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus( float newVolume)
	{
		if(audioE2_3_LadyAlmostHitByCars_Asset != null)
		{
			// Scaled from the stored clip volume, so repeated bus events never compound.
			audioE2_3_LadyAlmostHitByCars_Asset.volume = newVolume*volume;
		}

		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		// The group must equal the class name set in Awake, and the state must differ from the
		// last one.
		if(stateGroupName == group && lastSavedState != state)
		{
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
			
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		float fadeTime = E2_3_LadyAlmostHitByCars_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_LadyAlmostHitByCars_Asset.clip;
		source2.Play ();
		source2.time = audioE2_3_LadyAlmostHitByCars_Asset.time;
		source2.volume = audioE2_3_LadyAlmostHitByCars_Asset.volume;
		source2.pitch = audioE2_3_LadyAlmostHitByCars_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			// Lerp clamps t at 1, so the copy always reaches 0 and is then destroyed.
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t);
			yield return null;
		}
		Destroy(source2);
		
	}
	
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo temp = E2_3_LadyAlmostHitByCars_Asset.ReturnClip();
		if(temp.clipName != "NULL")
		{
			volume = temp.volume;
			float fadeTime = E2_3_LadyAlmostHitByCars_Asset.ReturnFadeInTime();
			float targetVolume = volume*busVolume;
			audioE2_3_LadyAlmostHitByCars_Asset.volume = 0;
			audioE2_3_LadyAlmostHitByCars_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
			audioE2_3_LadyAlmostHitByCars_Asset.Play ();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_3_LadyAlmostHitByCars_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_LadyAlmostHitByCars_Asset.volume = Mathf.Lerp (0,targetVolume,t);
				yield return null;
				
			}
			audioE2_3_LadyAlmostHitByCars_Asset.volume = targetVolume;
		}
		else
		{
			// No clip means silence: both the source and the stored volume become 0.
			audioE2_3_LadyAlmostHitByCars_Asset.volume = 0;
			volume = 0;
		}
	}

}
/// <summary>
/// Drives two sources for E2_3_LadyBeginsWalk: a first clip from its own asset and a second from
/// E2_3_LadyBeginsWalkLoop_Asset, started one second later. Bus and state wiring come only from the
/// first asset.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class E2_3_LadyBeginsWalk : AudioEvent
{
	
	public static E2_3_LadyBeginsWalk instance;
	
	public bool init = false;
	
	private AudioSource audioE2_3_LadyBeginsWalk_Asset;
	
	/// <summary>
	/// Second source, read from E2_3_LadyBeginsWalkLoop_Asset; it can be stopped by name through
	/// the SendMessage sent by E2_3_LadyAlmostHitByCars.
	/// </summary>
	private AudioSource audioE2_3_LadyBeginsWalkLoop_Asset;
	
	public string stateGroupName = string.Empty;
	
	public string lastSavedState = string.Empty;
	
	private float volume = 1;
	
	/// <summary>
	/// Unscaled volume of the second clip, kept apart so each source keeps its own level under bus
	/// changes.
	/// </summary>
	private float loopVolume = 1;
	
	private float busVolume = 1;
	
	private float pitch = 1;
	
	private float busPitch = 1;
	
	public void Awake()
	{
		instance = this;
		audioE2_3_LadyBeginsWalk_Asset = this.gameObject.AddComponent<AudioSource> ();
		audioE2_3_LadyBeginsWalk_Asset.maxDistance = E2_3_LadyBeginsWalk_Asset.ReturnAttenuation();
		audioE2_3_LadyBeginsWalk_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_LadyBeginsWalk_Asset.spread = 20;
		audioE2_3_LadyBeginsWalk_Asset.playOnAwake = false;
		// The second source gets its range from its own asset, so the two can attenuate
		// differently.
		audioE2_3_LadyBeginsWalkLoop_Asset = this.gameObject.AddComponent<AudioSource> ();
		audioE2_3_LadyBeginsWalkLoop_Asset.maxDistance = E2_3_LadyBeginsWalkLoop_Asset.ReturnAttenuation();
		audioE2_3_LadyBeginsWalkLoop_Asset.rolloffMode = AudioRolloffMode.Linear;
		audioE2_3_LadyBeginsWalkLoop_Asset.spread = 20;
		audioE2_3_LadyBeginsWalkLoop_Asset.playOnAwake = false;
		
		// Bus events come only from the first asset's bus, and the handlers rescale both sources
		// together.
		var temp = E2_3_LadyBeginsWalk_Asset.ReturnBusInstance();
		temp.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		temp.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		// Only the first asset's group is read, so state changes crossfade the first source alone;
		// the second source is never touched by StateUpdated.
		stateGroupName = E2_3_LadyBeginsWalk_Asset.ReturnStateGroupName();
		if(stateGroupName != string.Empty)
		{
			stateGroupName = "E2_3_LadyBeginsWalk";
			audioE2_3_LadyBeginsWalk_Asset.loop = true;
			AudioWrapper.OnStateChange +=new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}
		
		init = true;
		
		PlayEvent ();
	}
		
	override public void PlayEvent()
	{
		if(init)
		{
			WwiseClipInfo temp = E2_3_LadyBeginsWalk_Asset.ReturnClip();
			if(temp.clipName != "NULL")
			{
				// if we're using states then start the event with whatever initial state is specified in the xml
				lastSavedState = temp.initialStateName;
				// load in the clip from the game's resources directory
				audioE2_3_LadyBeginsWalk_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
				audioE2_3_LadyBeginsWalk_Asset.volume = temp.volume*busVolume;
				volume = temp.volume;
				audioE2_3_LadyBeginsWalk_Asset.pitch = temp.pitch*busPitch;
				pitch = temp.pitch;
				audioE2_3_LadyBeginsWalk_Asset.loop = temp.loop;
				audioE2_3_LadyBeginsWalk_Asset.Play();
			}
			// Handled after the first clip, so when both are present lastSavedState ends up
			// holding the second clip's initial state.
			WwiseClipInfo temp2 = E2_3_LadyBeginsWalkLoop_Asset.ReturnClip();
			if(temp2.clipName != "NULL")
			{
				// if we're using states then start the event with whatever initial state is specified in the xml
				lastSavedState = temp2.initialStateName;
				// load in the clip from the game's resources directory
				audioE2_3_LadyBeginsWalkLoop_Asset.clip = Resources.Load("SFX/" + temp2.clipName) as AudioClip;
				audioE2_3_LadyBeginsWalkLoop_Asset.volume = temp2.volume*busVolume;
				// pitch ends up holding the loop clip's value, so later bus changes scale both
				// sources by the loop clip's pitch; its volume is kept apart.
				loopVolume = temp2.volume;
				audioE2_3_LadyBeginsWalkLoop_Asset.pitch = temp2.pitch*busPitch;
				pitch = temp2.pitch;
				audioE2_3_LadyBeginsWalkLoop_Asset.loop = temp2.loop;
				// Starts after one second of scaled time instead of at once, so the second clip
				// follows the first.
				StartCoroutine(PlaySourceOnDelay(audioE2_3_LadyBeginsWalkLoop_Asset,1));
			}
		}
	}
	
	public void audioE2_3_LadyBeginsWalk_Asset_Stop()
	{
		if(audioE2_3_LadyBeginsWalk_Asset!=null)
		{
			audioE2_3_LadyBeginsWalk_Asset.Stop ();
			
		}
	}
	
	public IEnumerator _audioE2_3_LadyBeginsWalk_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_LadyBeginsWalk_Asset.volume;
		while(audioE2_3_LadyBeginsWalk_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1/speed));
			audioE2_3_LadyBeginsWalk_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_LadyBeginsWalk_Asset.Stop ();
	}
	/// <summary>
	/// Stops only the second source; this is the method name targeted by the SendMessage call in
	/// E2_3_LadyAlmostHitByCars.
	/// </summary>
	public void audioE2_3_LadyBeginsWalkLoop_Asset_Stop()
	{
		if(audioE2_3_LadyBeginsWalkLoop_Asset!=null)
		{
			audioE2_3_LadyBeginsWalkLoop_Asset.Stop ();
			
		}
	}
	
	/// <summary>
	/// Same fade-then-stop as the first source's version, applied to the second source; speed is
	/// the seconds to fall one full unit.
	/// </summary>
	public IEnumerator _audioE2_3_LadyBeginsWalkLoop_Asset_Stop(float speed)
	{
		float startVol = audioE2_3_LadyBeginsWalkLoop_Asset.volume;
		while(audioE2_3_LadyBeginsWalkLoop_Asset.volume != 0)
		{
			startVol = Mathf.MoveTowards(startVol,0,Time.deltaTime*(1/speed));
			audioE2_3_LadyBeginsWalkLoop_Asset.volume = startVol;
			yield return null;
		}
		audioE2_3_LadyBeginsWalkLoop_Asset.Stop ();
	}
	
	
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds(delay);
		s.Play();
		
	}
	
	/// <summary>
	/// Both sources are set from the single stored pitch, so they share one value after any bus
	/// change.
	/// </summary>
	public void AdjustPitchFromBus( float newPitch)
	{
		if(audioE2_3_LadyBeginsWalk_Asset != null)
		{
			audioE2_3_LadyBeginsWalk_Asset.pitch = newPitch * pitch;
		}
		if(audioE2_3_LadyBeginsWalkLoop_Asset != null)
		{
			audioE2_3_LadyBeginsWalkLoop_Asset.pitch = newPitch * pitch;
		}

		busPitch = newPitch;
	}
	
	public void AdjustVolumeFromBus( float newVolume)
	{
		if(audioE2_3_LadyBeginsWalk_Asset != null)
		{
			audioE2_3_LadyBeginsWalk_Asset.volume = newVolume*volume;
		}
		if(audioE2_3_LadyBeginsWalkLoop_Asset != null)
		{
			// Each source gets newVolume times its own stored clip volume; a bus volume of 0.5
			// with a clip volume of 0.8 sets it to 0.4.
			audioE2_3_LadyBeginsWalkLoop_Asset.volume = newVolume*loopVolume;
		}

		busVolume = newVolume;
	}
	
	public void StateUpdated(string group, string state)
	{
		if(stateGroupName == group && lastSavedState != state)
		{
			// The crossfade coroutines work only on the first source, so the second keeps playing
			// through a state change.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut ());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn ());
			lastSavedState = state;
			
		}
	}
	
	IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// Fade length for both halves comes from the first asset.
		float fadeTime = E2_3_LadyBeginsWalk_Asset.ReturnFadeInTime();
		AudioSource source2 = this.gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_3_LadyBeginsWalk_Asset.clip;
		source2.Play ();
		source2.time = audioE2_3_LadyBeginsWalk_Asset.time;
		source2.volume = audioE2_3_LadyBeginsWalk_Asset.volume;
		source2.pitch = audioE2_3_LadyBeginsWalk_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		while(source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume,0,t);
			yield return null;
		}
		Destroy(source2);
		
	}
	
	/// <summary>
	/// Reloads only the first asset's clip; the stored volume, not loopVolume, is updated here.
	/// </summary>
	IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo temp = E2_3_LadyBeginsWalk_Asset.ReturnClip();
		if(temp.clipName != "NULL")
		{
			volume = temp.volume;
			float fadeTime = E2_3_LadyBeginsWalk_Asset.ReturnFadeInTime();
			float targetVolume = volume*busVolume;
			audioE2_3_LadyBeginsWalk_Asset.volume = 0;
			audioE2_3_LadyBeginsWalk_Asset.clip = Resources.Load("SFX/" + temp.clipName) as AudioClip;
			audioE2_3_LadyBeginsWalk_Asset.Play ();
			float startTime = Time.realtimeSinceStartup;
			while(audioE2_3_LadyBeginsWalk_Asset.volume < targetVolume)
			{
				// With fadeTime 2 and a target of 0.6, one second in gives 0.3; the clamped Lerp
				// ends the loop at the target.
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_3_LadyBeginsWalk_Asset.volume = Mathf.Lerp (0,targetVolume,t);
				yield return null;
				
			}
			audioE2_3_LadyBeginsWalk_Asset.volume = targetVolume;
		}
		else
		{
			// Silences only the first source; the second source and loopVolume are left as they
			// were.
			audioE2_3_LadyBeginsWalk_Asset.volume = 0;
			volume = 0;
		}
	}

}
