using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Sound events posted by name, the mixer's buses, music and ambience. Clips come from AudioData/,
/// blank WAVs of a quarter second.
/// </summary>
public class AudioTests : GameTest, IDisposable
{
	/// <summary>
	/// Resolved from the directory of this source file, not from the output directory that Host's
	/// static constructor searches upward from.
	/// </summary>
	static readonly string data = Path.Combine(Here(), "AudioData");

	public AudioTests()
	{
		// Added for each test instance. Resources.Load searches the folders in order, so any
		// Resources folder that Host found is searched first.
		Host.resourceFolders.Add(data);
	}

	/// <summary>
	/// Removes the folder so that a later test does not find these clips, then calls the class's
	/// public Dispose.
	/// </summary>
	void IDisposable.Dispose()
	{
		Host.resourceFolders.Remove(data);
		Dispose();
	}

	/// <summary>
	/// The caller's source path is filled in at build time. Because the default argument is used,
	/// this gives the path of this file.
	/// </summary>
	static string Here([CallerFilePath] string file = null)
	{
		return Path.GetDirectoryName(file);
	}

	/// <summary>
	/// Builds the buses and the object in one Host.Build so that Awake runs once both exist. The
	/// single Frame that follows lets Start run, since Host only calls Start inside a frame, before
	/// any event is posted.
	/// </summary>
	static GameObject BuildBusesAnd(string name)
	{
		GameObject go = null;
		Host.Build(() =>
		{
			Scenes.BuildBuses();
			go = new GameObject(name);
		});
		Host.Frame();
		return go;
	}

	/// <summary>
	/// Searches the holder and its children for a source whose clip has the given name. Returns
	/// null when no clip matches.
	/// </summary>
	static AudioSource Source(GameObject holder, string clip)
	{
		foreach (AudioSource source in holder.transform.GetComponentsInChildren<AudioSource>())
			if (source.clip != null && source.clip.name == clip) return source;
		return null;
	}

	[Fact]
	public void PostedEventPlaysItsClipReplaysAndStops()
	{
		GameObject go = BuildBusesAnd("Drip");

		AudioWrapper.PostEvent("Area1_BloodDrip", go);
		AudioSource source = go.GetComponent<AudioSource>();
		Assert.NotNull(go.GetComponent("Area1_BloodDrip"));
		Assert.True(source.isPlaying);
		Assert.StartsWith("Area1_BloodDrip_", source.clip.name);
		// The posted sound starts at its fixed level at once, with no frame stepped.
		Assert.Equal(0.2511886f * 1f, source.volume, 5);

		// 0.3 s is 15 frames, longer than the quarter-second clip, so the clip has ended.
		Host.Run(0.3f);
		Assert.False(source.isPlaying);
		AudioWrapper.PostEvent("Area1_BloodDrip", go);
		Assert.True(source.isPlaying);
		Assert.Single(go.transform.GetComponentsInChildren<AudioSource>());

		go.SendMessage("audioArea1_BloodDrip_Asset_Stop");
		Assert.False(source.isPlaying);

		AudioWrapper.PostEvent("Area1_BloodDrip", go);
		// The fade time is passed as a float. If the message's parameter is a float, Host.Call
		// does not widen an int to it; it logs an ArgumentException instead.
		go.SendMessage("_audioArea1_BloodDrip_Asset_Stop", 0.25f);
		Host.Frame();
		Assert.True(source.isPlaying);
		// One frame into the fade, the volume is partly down. After 0.1 s more, the source has
		// stopped at zero.
		Assert.InRange(source.volume, 0.01f, 0.2f);
		Host.Run(0.1f);
		Assert.False(source.isPlaying);
		Assert.Equal(0f, source.volume);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void BusVolumeAndPitchReachTheSoundsUnderIt()
	{
		GameObject go = BuildBusesAnd("SlugDrip");
		AudioWrapper.PostEvent("E2_2_SlugBloodDrip", go);
		AudioSource source = go.GetComponent<AudioSource>();
		float clipPitch = source.pitch;
		// Two sources in one event, the second clip quieter: each keeps its own level.
		GameObject row = new GameObject("Row");
		E2_4_Genocide_Str_Asset.volume = 0.5f;
		try { AudioWrapper.PostEvent("E2_4_GenocideRow1", row); }
		finally { E2_4_Genocide_Str_Asset.volume = 1f; }
		AudioSource[] rowSources = row.transform.GetComponentsInChildren<AudioSource>();

		// The bus change shows in the sources at once, before any frame runs.
		Master_Audio_Bus_Bus.instance.SetVolume(0f, 0f, 0.5f);
		Environmental_Bus.instance.SetPitch(0f, 0f, 0.5f);
		Assert.Equal(0.2511886f * 0.5f, source.volume, 5);
		Assert.Equal(clipPitch * 0.5f, source.pitch, 5);
		// The second source of the row event sits at half the level of the first. Both are scaled
		// by the asset volume of 0.5 that is set above.
		Assert.Equal(0.5f, rowSources[0].volume, 5);
		Assert.Equal(0.25f, rowSources[1].volume, 5);

		// Posted again while the bus is down and slowed: the new variant plays at both.
		Host.Run(0.6f);
		AudioWrapper.PostEvent("E2_2_SlugBloodDrip", go);
		Assert.True(source.isPlaying);
		Assert.Equal(0.2511886f * 0.5f, source.volume, 5);
		float slowed = source.pitch;
		Assert.InRange(slowed, 0.8958333f * 0.5f, 1.104167f * 0.5f);

		// Back to speed, the variant keeps its own pitch.
		Environmental_Bus.instance.SetPitch(0f, 0f, 1f);
		// Doubling the bus pitch doubles the source pitch, so the bus factor multiplies the
		// variant's own random pitch and does not replace it.
		Assert.Equal(slowed * 2f, source.pitch, 5);
		Assert.NotEqual(1f, source.pitch);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AmbienceCrossfadesAndCombatMusicComesAndGoes()
	{
		Host.LoadLevel("Level1");
		Host.Run(0.1f);
		GameObject holder = UnityEngine.Object.FindObjectsOfType<Area1Ambience>()[0].gameObject;
		AudioSource ambience = Source(holder, "amb_cave_low_loop");
		AudioSource music = Source(holder, "Area1_Music_Curious");
		Assert.True(ambience.isPlaying && music.isPlaying);

		// The player walks into another area: the old ambience fades out as the new one fades in.
		GameObject area = null;
		Host.Build(() =>
		{
			area = new GameObject("AreaSwitch");
			AudioAreaSwitchTrigger trigger = area.AddComponent<AudioAreaSwitchTrigger>();
			trigger.switchName = "Area1_Ambience";
			trigger.inName = "bottom";
		});
		// The player's controller is passed as the trigger message's argument.
		area.SendMessage("OnTriggerEnter", Samus.instance.controller);
		Host.Run(1f);
		AudioSource fading = Source(holder, "amb_cave_low_loop");
		Assert.Equal("amb_cave_airy_loop", ambience.clip.name);
		// Halfway through the crossfade, the new ambience and the old one are both in the middle
		// range. After 1.1 s more, the old source is gone.
		Assert.InRange(ambience.volume, 0.3f, 0.7f);
		Assert.InRange(fading.volume, 0.3f, 0.7f);
		Host.Run(1.1f);
		Assert.Equal(1f, ambience.volume, 3);
		Assert.True(fading == null);

		// Two enemies spot the player; the music turns to combat until the last of them dies.
		GameObject first = new GameObject("Enemy1");
		GameObject second = new GameObject("Enemy2");
		AudioWrapper.EnemySpottedPlayer(first);
		AudioWrapper.EnemySpottedPlayer(second);
		// Each 2.1 s wait lets the music transition finish. The music stays on combat until the
		// second death brings the count of angry enemies back to zero.
		Host.Run(2.1f);
		Assert.Equal("Combat_Music", music.clip.name);
		AudioWrapper.AngryEnemyDied();
		Host.Run(2.1f);
		Assert.Equal("Combat_Music", music.clip.name);
		AudioWrapper.AngryEnemyDied();
		Host.Run(2.1f);
		Assert.Equal("Area1_Music_Curious", music.clip.name);
		Assert.True(music.isPlaying);

		// In Level2 too; once the fight is over, the slug queen's NULL silences the music.
		Host.LoadLevel("Level2");
		Host.Run(0.1f);
		holder = UnityEngine.Object.FindObjectsOfType<Level2AmbienceAndMusic>()[0].gameObject;
		AudioWrapper.SetMusicState("E2_Music", "Mainframe");
		AudioWrapper.EnemySpottedPlayer(new GameObject("Enemy3"));
		Host.Run(2.1f);
		music = Source(holder, "Combat_Music");
		Assert.True(music.isPlaying);
		AudioWrapper.AngryEnemyDied();
		Host.Run(2.1f);
		AudioWrapper.SetMusicState("E2_Music", "NULL");
		Host.Run(2.1f);
		Assert.Equal(0f, music.volume);
		Assert.Null(Source(holder, "Combat_Music"));
		Assert.Empty(Host.exceptions);
	}

	// The music state across a save and a load.
	[Fact]
	public void MusicAndAmbienceStatesAreSavedWithoutCombatAndRestoredOnLoad()
	{
		Host.LoadLevel("Level2");
		Host.Run(0.1f);
		GameObject labs = null;
		Host.Build(() =>
		{
			labs = new GameObject("LabsSwitch");
			AudioAreaSwitchTrigger ambience = labs.AddComponent<AudioAreaSwitchTrigger>();
			ambience.switchName = "E2_Ambience";
			ambience.inName = "Labs";
			MusicSwitchTrigger music = labs.AddComponent<MusicSwitchTrigger>();
			music.switchName = "E2_Music";
			music.inName = "Labs";
		});
		labs.SendMessage("OnTriggerEnter", Samus.instance.controller);
		AudioWrapper.EnemySpottedPlayer(new GameObject("Enemy"));
		// Entering combat replaces the saved music state at once. The test expects the save to
		// store the Labs state and not Combat.
		Assert.Equal("Combat", AudioWrapper.E2_Music);
		SaveManager.Save();

		// Through the loading screen, then the restored states crossfade in.
		SaveManager.Load();
		// 3.5 s covers the loading screen and the crossfade into the restored states.
		Host.Run(3.5f);
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.False(AudioWrapper.inCombat);
		Assert.Equal("Labs", AudioWrapper.E2_Music);
		Assert.Equal("Labs", E2_Music.instance.lastSavedState);
		GameObject holder = UnityEngine.Object.FindObjectsOfType<Level2AmbienceAndMusic>()[0].gameObject;
		Assert.True(Source(holder, "E2_Amb_Labs").isPlaying);
		Assert.Null(Source(holder, "E2_Amb_Opening"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TimedBusFadeRunsOnRealTime()
	{
		GameObject go = BuildBusesAnd("Drip");
		AudioWrapper.PostEvent("Area1_BloodDrip", go);
		AudioSource source = go.GetComponent<AudioSource>();

		// With timeScale at zero, game time stands still. The test expects the fade to be about
		// halfway after 0.5 s and at zero after 1.1 s, so the fade must follow real time.
		Time.timeScale = 0f;
		Master_Audio_Bus_Bus.instance.SetVolume(0f, 1f, 0f);
		Host.Run(0.5f);
		Assert.InRange(source.volume, 0.2511886f * 0.4f, 0.2511886f * 0.6f);
		Host.Run(0.6f);
		Assert.Equal(0f, source.volume);
	}

	[Fact]
	public void VariantsArePickedAtRandomEachPost()
	{
		GameObject go = BuildBusesAnd("Drip");
		HashSet<string> clips = new HashSet<string>();
		HashSet<float> pitches = new HashSet<float>();
		// Thirty posts are enough to expect all three variants and more than one pitch. The
		// outcome repeats whenever the test starts after Host.Reset has seeded Random with 0.
		for (int i = 0; i < 30; i++)
		{
			AudioWrapper.PostEvent("Area1_BloodDrip", go);
			AudioSource source = go.GetComponent<AudioSource>();
			clips.Add(source.clip.name);
			pitches.Add(source.pitch);
			Assert.InRange(source.pitch, 0.8958333f, 1.104167f);
		}
		Assert.Equal(new HashSet<string> { "Area1_BloodDrip_1", "Area1_BloodDrip_2", "Area1_BloodDrip_3" }, clips);
		Assert.True(pitches.Count > 1);
	}

	[Fact]
	public void MissingClipOrUnknownNamePlaysNothing()
	{
		GameObject go = BuildBusesAnd("Player");

		// Posted twice, an event whose clip is missing leaves a source with no clip, and nothing
		// plays.
		AudioWrapper.PostEvent("Player_HitInHead", go);
		AudioWrapper.PostEvent("Player_HitInHead", go);
		AudioSource source = go.GetComponent<AudioSource>();
		Assert.Null(source.clip);
		Assert.False(source.isPlaying);

		GameObject other = new GameObject("Other");
		// An unknown name adds neither a source nor a component named after the event.
		AudioWrapper.PostEvent("NoSuchSound", other);
		Assert.Null(other.GetComponent<AudioSource>());
		Assert.Null(other.GetComponent("NoSuchSound"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void StopEventSilencesWhatTheStartEventPlays()
	{
		GameObject go = BuildBusesAnd("Menu");
		AudioWrapper.PostEvent("MainMenu_Start", go);
		AudioSource[] sources = go.transform.GetComponentsInChildren<AudioSource>();
		Assert.NotEmpty(sources);
		Assert.All(sources, s => Assert.True(s.isPlaying));

		// The sources are captured before the stop event, so the check covers the same sources
		// that the start event played.
		AudioWrapper.PostEvent("MainMenu_Stop", go);
		Assert.All(sources, s => Assert.False(s.isPlaying));
	}

	// Level1 loaded again, as after a death, and a sound whose object goes: no listener of the
	// state event or of a bus is left on a destroyed component.
	[Fact]
	public void DestroyedSoundsLeaveNoListenersBehind()
	{
		// Target is cast to UnityEngine.Object so that the comparison uses any == operator that
		// type defines, not plain reference equality. A listener left on a destroyed component is
		// expected to fail this check.
		Action<Delegate> alive = listeners =>
		{
			if (listeners != null)
				Assert.All(listeners.GetInvocationList(), d => Assert.True((UnityEngine.Object)d.Target != null));
		};
		LoadLevel();
		Host.Run(0.1f);
		Assert.NotNull(AudioWrapper.OnStateChange);
		GameObject drip = new GameObject("Drip");
		AudioWrapper.PostEvent("Area1_BloodDrip", drip);
		UnityEngine.Object.Destroy(drip);
		// Destroy is only queued. This frame flushes the queue and disposes the drip's components
		// before the bus listeners are checked.
		Host.Frame();
		foreach (AudioBus bus in UnityEngine.Object.FindObjectsOfType<AudioBus>())
		{
			alive(bus.OnVolumeAdjustment);
			alive(bus.OnPitchAdjustment);
		}

		// Loading the level a second time, as after a death, must not leave listeners from the
		// first load on the state event.
		LoadLevel();
		Host.Run(0.1f);
		alive(AudioWrapper.OnStateChange);
		Assert.Empty(Host.exceptions);
	}

	// The stop cue sent after the droid's death fades its music out and stops it.
	[Fact]
	public void StopCueFadesOutTheMusicItsStartCuePlays()
	{
		GameObject go = BuildBusesAnd("Music");
		AudioWrapper.PostEvent("Area2_DroidDeathMusic", go);
		AudioSource music = go.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);

		AudioWrapper.PostEvent("Area2_DroidDeathMusicStop", go);
		// At 0.5 s the stop fade is still running, so the music plays at a reduced volume. At 1.1
		// s it has stopped.
		Host.Run(0.5f);
		Assert.True(music.isPlaying);
		Assert.InRange(music.volume, 0.1f, 0.4f);
		Host.Run(0.6f);
		Assert.False(music.isPlaying);
		Assert.Empty(Host.exceptions);
	}

	// A conversation that opens while the music comes back up after the pause menu keeps
	// it ducked; the longer fade that was running does not take it back up.
	[Fact]
	public void ConversationDucksTheMusicAsThePauseMenuFadesItBack()
	{
		LoadLevel();
		// Escape opens the pause menu, and Return closes it 0.8 s later. The conversation then
		// opens while the music is still rising back up.
		Host.Press(KeyCode.Escape);
		Host.Run(0.8f);
		Host.Press(KeyCode.Return);
		Host.Run(0.1f);
		Assert.False(InGameMenu.instance.enabled);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("After the Fall"), Samus.instance, () => { });
		Host.Run(2f);
		Assert.True(DialogueSystem.main.enabled);
		// After 2 s, longer than the rising fade, the music bus stays at the ducked level of 0.6.
		Assert.Equal(0.6f, Music_Bus.instance.volume, 3);
		Assert.Empty(Host.exceptions);
	}
}
