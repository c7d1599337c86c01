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
			case "SplashScreen":
				BuildSplashScreen();
				break;
			case "MainMenu":
				BuildMainMenu();
				break;
			case "Intro_Adjusted":
				BuildIntro();
				break;
			case "Intro_2_Flipped":
				BuildIntroTitle();
				break;
			case "Loading":
				BuildLoading();
				break;
			case "Level1":
				BuildLevel(name);
				BuildLandingSite();
				break;
			case "Level2":
			case "Level3":
				BuildLevel(name);
				break;
		}
	}

	/// <summary>
	/// Where a new game wakes the player in Level1: the dirt that falls from the entry point above.
	/// </summary>
	static void BuildLandingSite()
	{
		TriggeredParticles particles = new GameObject("TriggeredParticles").AddComponent<TriggeredParticles>();
		particles.entryPoint = new GameObject("EntryPoint").transform;
		particles.fallingDirt = new GameObject("FallingDirt");
		particles.fallingDirt.AddComponent<ParticleSystem>();
		particles.fallingDirt.SetActive(false);
	}

	/// <summary>
	/// The movie with its sound, which fades out into the main menu; the game's language is set
	/// here, once, from Steam's.
	/// </summary>
	static void BuildSplashScreen()
	{
		Fader();
		GameObject splash = new GameObject("SplashScreen");
		splash.AddComponent<AudioSource>();
		splash.AddComponent<SplashScreen>().mov = new MovieTexture();
		new GameObject("SetSteamLanguage").AddComponent<SetSteamLanguage>();
	}

	/// <summary>
	/// The menu with its camera (whose brightness the calibration screen sets), the circles that
	/// show on that screen, its materials, and the buses its sounds play on.
	/// </summary>
	static void BuildMainMenu()
	{
		BuildBuses();
		Fader();
		new GameObject("GlobalGUI").AddComponent<GlobalGUI>();
		GameObject camera = MainCamera();
		GameObject circles = new GameObject("Circles");
		circles.transform.parent = camera.transform;
		MeshRenderer circlesRenderer = circles.AddComponent<MeshRenderer>();
		circlesRenderer.enabled = false;

		MainMenu menu = new GameObject("MainMenu").AddComponent<MainMenu>();
		menu.brightness = camera.AddComponent<CC_BrightnessContrastGamma>();
		menu.circles = circlesRenderer;
		menu.mat = new Material((Shader)null);
		menu.mat2 = new Material((Shader)null);
		menu.matBrightness = new Material((Shader)null);
	}

	/// <summary>
	/// The first intro scene: the presents line and the title (Intro), its music, and the skipper.
	/// </summary>
	static void BuildIntro()
	{
		IntroScene();
		new GameObject("Music").AddComponent<Intro_Start>();
		Intro intro = new GameObject("Intro").AddComponent<Intro>();
		intro.mat = new Material((Shader)null);
		intro.text = new GameObject("Text").AddComponent<TextMesh>();
	}

	/// <summary>
	/// The second intro scene: the title typed on a text mesh with the console's typing sound, then
	/// the loading screen for Level1.
	/// </summary>
	static void BuildIntroTitle()
	{
		IntroScene();
		new GameObject("BlurryTextWriter").AddComponent<BlurryTextWriter>();
		new GameObject("Music").AddComponent<Intro_1>();
		AscentionTitle title = new GameObject("AscentionTitle").AddComponent<AscentionTitle>();
		title.text = new GameObject("Text").AddComponent<TextMesh>();
	}

	static void IntroScene()
	{
		BuildBuses();
		Fader();
		new GameObject("GlobalGUI").AddComponent<GlobalGUI>();
		MainCamera();
		new GameObject("IntroBankLoader").AddComponent<IntroBankLoader>();
		new GameObject("IntroSkipper").AddComponent<IntroSkipper>();
	}

	static void BuildLoading()
	{
		Fader();
		new GameObject("GlobalGUI").AddComponent<GlobalGUI>();
		MainCamera();
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
	}

	static GameObject MainCamera(Transform parent = null)
	{
		GameObject camera = Part("Main Camera", parent);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		return camera;
	}

	static FadeInOut Fader()
	{
		return new GameObject("FadeInOut").AddComponent<FadeInOut>();
	}

	/// <summary>
	/// What every level holds to run: the buses, the level's bank loader and music, the interface
	/// singletons and the player, whose main camera holds the screen effect that draws cyberspace
	/// (off until a hack); no level content beyond that.
	/// </summary>
	public static void BuildLevel(string name)
	{
		BuildAudio(name);
		BuildInterface();
		BuildPlayer();
		Ascii ascii = Camera.main.gameObject.AddComponent<Ascii>();
		ascii.laserSignMat = new Material((Shader)null);
		ascii.enabled = false;
	}

	static partial void BuildAudio(string level);
	static partial void BuildInterface();
	static partial void BuildPlayer();
}
