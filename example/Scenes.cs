// The scenes that the game loads, by name, as the host builds them: just the objects and references
// that each scene's scripts need to start (what the engine would read from the scene file), with
// blank objects for art and for parts that have no script.
using UnityEngine;

public static partial class Scenes
{
	// Build order: LoadLevel(index) and OnLevelWasLoaded use it. Scene 0 is the splash screen.
	public static readonly string[] levels = { "SplashScreen", "MainMenu", "Intro_Adjusted", "Intro_2_Flipped", "Loading", "Level1", "Level2", "Level3" };

	public static void Install()
	{
		Host.levels = levels;
		Host.sceneBuilder = Build;
	}

	static void Build(string name)
	{
		switch (name)
		{
			case "Level1":
			case "Level2":
			case "Level3":
				BuildLevel(name);
				break;
		}
	}

	/// <summary>
	/// What every level holds to run: the buses, the level's bank loader and music, the interface
	/// singletons and the player; no level content beyond that.
	/// </summary>
	public static void BuildLevel(string name)
	{
		BuildAudio(name);
		BuildInterface();
		BuildPlayer();
	}

	static partial void BuildAudio(string level);
	static partial void BuildInterface();
	static partial void BuildPlayer();
}
