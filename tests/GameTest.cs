using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, with its saves in a folder of its own, and a new game in slot 1,
/// in English (the game keeps its progress and language in statics).
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYER_PREFS_DIR", prefsDir);
		Host.Reset();
		AudioWrapper.ResetOnLoad();
		Scenes.Install();
		Strings.SetLanguageToEnglish();
		SaveManager.saveSlot = 1;
		SaveManager.ClearCurrentSaveSlot();
		// Steam is not running unless the test's own call sets it.
		Steamworks.SteamInterface = null;
		// The game keeps this state in statics across levels, and a new game does not clear it.
		Mainframe.hacked = false;
		SlugQueen.foraging = false;
		MainMenu.skipToCredits = false;
		MainframeTerminal.wiped = false;
	}

	/// <summary>
	/// Adds objects to a level as its scene would hold them, each time the level is built.
	/// </summary>
	protected static void InLevel(System.Action<string> extra)
	{
		System.Action<string> build = Host.sceneBuilder;
		Host.sceneBuilder = name =>
		{
			build(name);
			if (name.StartsWith("Level")) extra(name);
		};
	}

	/// <summary>
	/// A level of a new game as the game loads it, with the keyboard chosen as the main menu would
	/// have.
	/// </summary>
	protected static void LoadLevel(string level = "Level1")
	{
		Host.LoadLevel(level);
		Host.Frame();
		Inputs.ConfigureForKeyboardMouse();
	}

	// The splash screen runs 5.4 seconds; the main menu then types its options in 3.
	protected static void ToMainMenu()
	{
		Host.LoadLevel(Scenes.levels[0]);
		Host.Run(10f);
	}

	// A key, then the time the next screen takes to type in.
	protected static void Key(KeyCode key)
	{
		Host.Press(key);
		Host.Run(3f);
	}

	/// <summary>
	/// Steps frames of 0.02 s until the condition holds, for at most the given time.
	/// </summary>
	protected static bool RunUntil(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / Host.frameTime; i++)
		{
			if (done()) return true;
			Host.Frame();
		}
		return done();
	}

	/// <summary>
	/// A new game in the slot, with the level running.
	/// </summary>
	protected static void NewGame(int slot)
	{
		SaveManager.saveSlot = slot;
		SaveManager.ClearCurrentSaveSlot();
		Host.LoadLevel("Level1");
		Host.Frame();
	}

	/// <summary>
	/// Loads the slot's save, through the loading screen, until the level's first frame has run.
	/// </summary>
	protected static void LoadSave()
	{
		SaveManager.Load();
		for (int i = 0; i < 1000 && UnityEngine.Object.FindObjectsOfType<SaveManager>().Length > 0; i++)
			Host.Frame();
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(prefsDir)) Directory.Delete(prefsDir, true);
	}
}
