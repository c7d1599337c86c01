/*
 * Sets up three AudioSources for the close security bay repair-start event: a main sound, a repair
 * sound and an off sound, each with its own clip info. PlayEvent starts the main sound at once and
 * schedules the other two on short delays. Bus callbacks and state tracking come only from the
 * main asset. A state change crossfades only the main source, through a temporary copy that fades
 * out while the new clip fades in; the other two sources keep playing.
 */
using UnityEngine;
using System.Collections;

public class E2_5_CloseSecurityBayRepairStart : AudioEvent
{

	public static E2_5_CloseSecurityBayRepairStart instance;
	public bool init;
	AudioSource audioE2_5_CloseSecurityBay_Asset;
	AudioSource audioE2_5_CloseSecurityBay_Repair_Asset;
	AudioSource audioE2_5_CloseSecurityBayOff_Asset;
	public string stateGroupName;
	public string lastSavedState;

	private float volume;
	/// <summary>
	/// Each source keeps its own clip volume so bus changes scale them apart, but all three share
	/// one pitch field.
	/// </summary>
	private float repairVolume;
	private float offVolume;
	private float busVolume;
	private float pitch;
	private float busPitch;

	public E2_5_CloseSecurityBayRepairStart()
	{
		stateGroupName = string.Empty;
		lastSavedState = string.Empty;
		volume = 1;
		repairVolume = 1;
		offVolume = 1;
		busVolume = 1;
		pitch = 1;
		busPitch = 1;
	}

	public void Awake()
	{
		instance = this;

		audioE2_5_CloseSecurityBay_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_CloseSecurityBay_Asset.maxDistance = E2_5_CloseSecurityBay_Asset.ReturnAttenuation();
		audioE2_5_CloseSecurityBay_Asset.rolloffMode = AudioRolloffMode.Custom;
						        audioE2_5_CloseSecurityBay_Asset.spread = 20;
			audioE2_5_CloseSecurityBay_Asset.playOnAwake = false;
		
		audioE2_5_CloseSecurityBay_Repair_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_CloseSecurityBay_Repair_Asset.maxDistance = E2_5_CloseSecurityBay_Repair_Asset.ReturnAttenuation();
		audioE2_5_CloseSecurityBay_Repair_Asset.rolloffMode = AudioRolloffMode.Custom;
						        audioE2_5_CloseSecurityBay_Repair_Asset.spread = 20;
			audioE2_5_CloseSecurityBay_Repair_Asset.playOnAwake = false;
		
		audioE2_5_CloseSecurityBayOff_Asset = gameObject.AddComponent<AudioSource>();
		audioE2_5_CloseSecurityBayOff_Asset.maxDistance = E2_5_CloseSecurityBayOff_Asset.ReturnAttenuation();
		audioE2_5_CloseSecurityBayOff_Asset.rolloffMode = AudioRolloffMode.Custom;
						        audioE2_5_CloseSecurityBayOff_Asset.spread = 20;
			audioE2_5_CloseSecurityBayOff_Asset.playOnAwake = false;
		
		AudioBus bus;
		// The bus and state group come from the main asset only; the repair and off assets' buses
		// are not consulted.
		bus = E2_5_CloseSecurityBay_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment += new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment += new Delegates.VoidFloatDelegate(AdjustPitchFromBus);

		stateGroupName = E2_5_CloseSecurityBay_Asset.ReturnStateGroupName();
				if (stateGroupName != string.Empty)
				{
					stateGroupName = "E2_5_CloseSecurityBayRepairStart";
			// Only the main source is forced to loop here, and PlayEvent then replaces that with
			// the clip's loop flag.
			audioE2_5_CloseSecurityBay_Asset.loop = true;
			AudioWrapper.OnStateChange += new Delegates.VoidDoubleStringDelegate(StateUpdated);
		}

		init = true;
		PlayEvent();
	}

	public void OnDestroy()
	{
		AudioBus bus = E2_5_CloseSecurityBay_Asset.ReturnBusInstance();
		bus.OnVolumeAdjustment -= new Delegates.VoidFloatDelegate(AdjustVolumeFromBus);
		bus.OnPitchAdjustment -= new Delegates.VoidFloatDelegate(AdjustPitchFromBus);
		AudioWrapper.OnStateChange -= new Delegates.VoidDoubleStringDelegate(StateUpdated);
	}


	public override void PlayEvent()
	{
		if (init)
		{
			WwiseClipInfo ACInfo_E2_5_CloseSecurityBay_Asset;
						ACInfo_E2_5_CloseSecurityBay_Asset = E2_5_CloseSecurityBay_Asset.ReturnClip();
			// Each clip is checked on its own against "NULL", so any of the three can be missing
			// without affecting the others.
			if (ACInfo_E2_5_CloseSecurityBay_Asset.clipName != "NULL")
			{
				lastSavedState = ACInfo_E2_5_CloseSecurityBay_Asset.initialStateName;
				audioE2_5_CloseSecurityBay_Asset.clip = Resources.Load("SFX/" + ACInfo_E2_5_CloseSecurityBay_Asset.clipName) as AudioClip;
				// Example: main clip volume 0.9 on a bus at 0.5 plays at 0.45, while 0.9 is kept
				// for rescaling.
				audioE2_5_CloseSecurityBay_Asset.volume = ACInfo_E2_5_CloseSecurityBay_Asset.volume*busVolume;
				volume = ACInfo_E2_5_CloseSecurityBay_Asset.volume;
				audioE2_5_CloseSecurityBay_Asset.pitch = ACInfo_E2_5_CloseSecurityBay_Asset.pitch*busPitch;
				pitch = ACInfo_E2_5_CloseSecurityBay_Asset.pitch;
								audioE2_5_CloseSecurityBay_Asset.loop = ACInfo_E2_5_CloseSecurityBay_Asset.loop;
								audioE2_5_CloseSecurityBay_Asset.Play();
			}
			WwiseClipInfo ACInfo_E2_5_CloseSecurityBay_Repair_Asset;
						ACInfo_E2_5_CloseSecurityBay_Repair_Asset = E2_5_CloseSecurityBay_Repair_Asset.ReturnClip();
			if (ACInfo_E2_5_CloseSecurityBay_Repair_Asset.clipName != "NULL")
			{
				// Each clip that loads overwrites lastSavedState and pitch, so the values from
				// the last clip that loads, usually the Off clip, are the ones kept.
				lastSavedState = ACInfo_E2_5_CloseSecurityBay_Repair_Asset.initialStateName;
				audioE2_5_CloseSecurityBay_Repair_Asset.clip = Resources.Load("SFX/" + ACInfo_E2_5_CloseSecurityBay_Repair_Asset.clipName) as AudioClip;
				audioE2_5_CloseSecurityBay_Repair_Asset.volume = ACInfo_E2_5_CloseSecurityBay_Repair_Asset.volume*busVolume;
				repairVolume = ACInfo_E2_5_CloseSecurityBay_Repair_Asset.volume;
				audioE2_5_CloseSecurityBay_Repair_Asset.pitch = ACInfo_E2_5_CloseSecurityBay_Repair_Asset.pitch*busPitch;
				pitch = ACInfo_E2_5_CloseSecurityBay_Repair_Asset.pitch;
																audioE2_5_CloseSecurityBay_Repair_Asset.loop = ACInfo_E2_5_CloseSecurityBay_Repair_Asset.loop;
								// The repair sound starts 0.5 s after the main sound and the off
								// sound 0.75 s after, both measured in scaled game time by
								// WaitForSeconds.
								StartCoroutine(PlaySourceOnDelay(audioE2_5_CloseSecurityBay_Repair_Asset,0.5f));
			}
			WwiseClipInfo ACInfo_E2_5_CloseSecurityBayOff_Asset;
						ACInfo_E2_5_CloseSecurityBayOff_Asset = E2_5_CloseSecurityBayOff_Asset.ReturnClip();
			if (ACInfo_E2_5_CloseSecurityBayOff_Asset.clipName != "NULL")
			{
				lastSavedState = ACInfo_E2_5_CloseSecurityBayOff_Asset.initialStateName;
				audioE2_5_CloseSecurityBayOff_Asset.clip = Resources.Load("SFX/" + ACInfo_E2_5_CloseSecurityBayOff_Asset.clipName) as AudioClip;
				audioE2_5_CloseSecurityBayOff_Asset.volume = ACInfo_E2_5_CloseSecurityBayOff_Asset.volume*busVolume;
				offVolume = ACInfo_E2_5_CloseSecurityBayOff_Asset.volume;
				audioE2_5_CloseSecurityBayOff_Asset.pitch = ACInfo_E2_5_CloseSecurityBayOff_Asset.pitch*busPitch;
				pitch = ACInfo_E2_5_CloseSecurityBayOff_Asset.pitch;
																audioE2_5_CloseSecurityBayOff_Asset.loop = ACInfo_E2_5_CloseSecurityBayOff_Asset.loop;
								StartCoroutine(PlaySourceOnDelay(audioE2_5_CloseSecurityBayOff_Asset,0.75f));
			}
		}
	}

	/// <summary>
	/// Stops only the main source at once; the repair and off sources have their own methods below.
	/// </summary>
	public void audioE2_5_CloseSecurityBay_Asset_Stop()
	{
		if (audioE2_5_CloseSecurityBay_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Asset.Stop();
		}
	}

	/// <summary>
	/// Fades the main source out at deltaTime/speed per frame: from 0.45 with speed 2 it takes 0.9
	/// s, then stops it.
	/// </summary>
	public IEnumerator _audioE2_5_CloseSecurityBay_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_CloseSecurityBay_Asset.volume;
		while (audioE2_5_CloseSecurityBay_Asset.volume != 0)
		{    
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed));
			audioE2_5_CloseSecurityBay_Asset.volume = startVol;

			yield return null;
		}    
		audioE2_5_CloseSecurityBay_Asset.Stop();
	}

	public void audioE2_5_CloseSecurityBay_Repair_Asset_Stop()
	{
		if (audioE2_5_CloseSecurityBay_Repair_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Repair_Asset.Stop();
		}
	}

	/// <summary>
	/// Same fade for the repair source; the loop watches the source volume while stepping a local
	/// copy.
	/// </summary>
	public IEnumerator _audioE2_5_CloseSecurityBay_Repair_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_CloseSecurityBay_Repair_Asset.volume;
		while (audioE2_5_CloseSecurityBay_Repair_Asset.volume != 0)
		{    
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed));
			audioE2_5_CloseSecurityBay_Repair_Asset.volume = startVol;

			yield return null;
		}    
		audioE2_5_CloseSecurityBay_Repair_Asset.Stop();
	}

	public void audioE2_5_CloseSecurityBayOff_Asset_Stop()
	{
		if (audioE2_5_CloseSecurityBayOff_Asset != null)
		{
			audioE2_5_CloseSecurityBayOff_Asset.Stop();
		}
	}

	/// <summary>
	/// Off-source fade: with speed 1, a volume of 0.3 reaches 0 after 0.3 s before Stop is called.
	/// </summary>
	public IEnumerator _audioE2_5_CloseSecurityBayOff_Asset_Stop(float speed)
	{
		float startVol = audioE2_5_CloseSecurityBayOff_Asset.volume;
		while (audioE2_5_CloseSecurityBayOff_Asset.volume != 0)
		{    
			startVol = Mathf.MoveTowards(startVol, 0.0f, Time.deltaTime * (1.0f/speed));
			audioE2_5_CloseSecurityBayOff_Asset.volume = startVol;

			yield return null;
		}    
		audioE2_5_CloseSecurityBayOff_Asset.Stop();
	}

	/// <summary>
	/// Starts the given source after delay seconds of scaled time; if this component is destroyed
	/// first, the coroutine ends and Play never runs.
	/// </summary>
	public IEnumerator PlaySourceOnDelay(AudioSource s, float delay)
	{
		yield return new WaitForSeconds (delay);
		s.Play ();
	}

	public void AdjustPitchFromBus(float newPitch)
	{
		if (audioE2_5_CloseSecurityBay_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Asset.pitch = newPitch*pitch;
																}
		if (audioE2_5_CloseSecurityBay_Repair_Asset != null)
		{
			// All three sources receive the same product, so each takes the pitch of the last clip
			// that loaded.
			audioE2_5_CloseSecurityBay_Repair_Asset.pitch = newPitch*pitch;
																}
		if (audioE2_5_CloseSecurityBayOff_Asset != null)
		{
			audioE2_5_CloseSecurityBayOff_Asset.pitch = newPitch*pitch;
																}
		busPitch = newPitch;
	}

	/// <summary>
	/// Each source gets the bus value times its own stored volume: a bus of 0.5 with volume 0.9,
	/// repair 0.6 and off 0.4 gives 0.45, 0.3 and 0.2.
	/// </summary>
	public void AdjustVolumeFromBus(float newVolume)
	{
		if (audioE2_5_CloseSecurityBay_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Asset.volume = newVolume*volume;
																}
		if (audioE2_5_CloseSecurityBay_Repair_Asset != null)
		{
			audioE2_5_CloseSecurityBay_Repair_Asset.volume = newVolume*repairVolume;
																}
		if (audioE2_5_CloseSecurityBayOff_Asset != null)
		{
			audioE2_5_CloseSecurityBayOff_Asset.volume = newVolume*offVolume;
																}
		busVolume = newVolume;
	}

	/// <summary>
	/// Only a new state in this event's group starts a crossfade, and it touches only the main
	/// source; the repair and off sources are left as they are.
	/// </summary>
	public void StateUpdated(string group, string state)
	{
		if (stateGroupName == group && lastSavedState != state)
		{
			// The fade-out is started first because StartCoroutine runs it to its first yield at
			// once, capturing the main source's old clip, time and volume before the fade-in
			// changes them.
			StartCoroutine(ShiftAudioSource1ToSource2AndFadeOut());
			StartCoroutine(CreateNewStateAtSource1AndFadeIn());

			lastSavedState = state;
		}
	}

	private IEnumerator ShiftAudioSource1ToSource2AndFadeOut()
	{
		// One asset value sets both fade durations, so the old copy fades out over the same
		// real-time span the new clip fades in.
		float fadeTime = E2_5_CloseSecurityBay_Asset.ReturnFadeInTime();
		AudioSource source2 = gameObject.AddComponent<AudioSource>();
		source2.clip = audioE2_5_CloseSecurityBay_Asset.clip;
		source2.Play();
		// The copy continues from the main source's current play position rather than from the
		// start.
		source2.time = audioE2_5_CloseSecurityBay_Asset.time;
		source2.volume = audioE2_5_CloseSecurityBay_Asset.volume;
		source2.pitch = audioE2_5_CloseSecurityBay_Asset.pitch;
		float startTime = Time.realtimeSinceStartup;
		float startVolume = source2.volume;
		
		// Lerp clamps t at 1, so the volume reaches exactly 0 once fadeTime real seconds pass and
		// the loop ends; a copy starting at 0 is destroyed immediately.
		while (source2.volume > 0)
		{
			float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
			source2.volume = Mathf.Lerp(startVolume, 0, t);
			yield return null;
		}
		
		Destroy(source2);
	}
	
	private IEnumerator CreateNewStateAtSource1AndFadeIn()
	{
		WwiseClipInfo info = E2_5_CloseSecurityBay_Asset.ReturnClip();
		if (info.clipName != "NULL")
		{
			// volume is replaced with the new clip's value so later bus changes scale the new clip
			// rather than the old.
			volume = info.volume;
			float fadeTime = E2_5_CloseSecurityBay_Asset.ReturnFadeInTime();
			// Example: new clip volume 0.7 with the bus at 0.5 gives a target of 0.35, reached
			// after fadeTime seconds.
			float targetVolume = volume * busVolume;
			audioE2_5_CloseSecurityBay_Asset.volume = 0;
			audioE2_5_CloseSecurityBay_Asset.clip = Resources.Load("SFX/" + info.clipName) as AudioClip;
			audioE2_5_CloseSecurityBay_Asset.Play();
			float startTime = Time.realtimeSinceStartup;
			
			// Lerp over real time raises the volume until it reaches the target, and a target of 0
			// means the loop never runs; pitch is left as it was before the state change.
			while (audioE2_5_CloseSecurityBay_Asset.volume < targetVolume)
			{
				float t = (Time.realtimeSinceStartup - startTime) / fadeTime;
				audioE2_5_CloseSecurityBay_Asset.volume = Mathf.Lerp(0, targetVolume, t);
				yield return null;
			}
			
			// Sets the target exactly after the loop; a bus change during the fade is overwritten
			// by each Lerp step and by this line.
			audioE2_5_CloseSecurityBay_Asset.volume = targetVolume;
		}
		else
		{
			// With no clip for the state, the first source is muted and stays so on bus changes.
			audioE2_5_CloseSecurityBay_Asset.volume = 0;
			volume = 0;
		}
	}
}
