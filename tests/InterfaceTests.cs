using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The screens and on-screen text of a level: the pause menu, the status screen, logs, data
/// points, and the console, messages and tutorials, in a level built as the game holds it.
/// </summary>
public class InterfaceTests : GameTest
{
	static bool Shows(string text)
	{
		return Host.guiText.Contains(text);
	}

	/// <summary>
	/// Taps a key and steps on past the menu's redraw delay (0.7 s of real time).
	/// </summary>
	static void Tap(KeyCode key, float seconds = 0.8f)
	{
		Host.Press(key);
		Host.Run(seconds);
	}

	// The status key opens the pause menu after the console has typed its line; Continue
	// gives the game back; Exit asks first, "No" returns to the list, "Yes" loads the main menu.
	[Fact]
	public void StatusKeyOpensThePauseMenuWhichContinuesOrExitsToTheMainMenuAfterConfirming()
	{
		LoadLevel();
		Tap(KeyCode.Escape);
		Assert.True(InGameMenu.instance.enabled);
		Assert.True(Shows(Strings.RunMenu) && Shows(">" + Strings.continueGame) && Shows(">" + Strings.ExitToMenu));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Samus.instance.enabled);

		Tap(KeyCode.Return);
		Assert.False(InGameMenu.instance.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Samus.instance.enabled);
		Assert.False(Shows(Strings.RunMenu));

		Tap(KeyCode.Escape);
		for (int i = 0; i < 5; i++) Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.Return);
		Assert.True(Shows(Strings.AreYouSureLoseUnsavedProgress) && Shows(Strings.Exit));
		Tap(KeyCode.Return);
		Assert.True(Shows(Strings.makeYourSelection) && Shows(Strings.RunMainMenu));
		Assert.Equal("Level1", Application.loadedLevelName);

		for (int i = 0; i < 3; i++) Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.Return);
		Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.Return);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// What the status screen shows beside a subsystem's row.
	/// </summary>
	static string RowState(string row)
	{
		int i = Host.guiText.IndexOf(">" + row);
		return i < 0 ? null : Host.guiText[i + 1];
	}

	// An unlock opens the status screen, which boots, marks the subsystem for attention,
	// and enables it when the player selects and confirms it; leaving hands back to the caller.
	[Fact]
	public void StatusScreenBootsAndUnlocksTheSubsystemAScriptAsksFor()
	{
		LoadLevel();
		bool calledBack = false;
		Samus.instance.EnableStatusScreen();
		StatusScreen.instance.StartCoroutine(StatusScreen.instance.PlayActivateSequence("Camo", () => calledBack = true));
		Host.Run(3.5f);
		Assert.True(Shows(Strings.status_BootingKernal));
		Assert.Null(RowState(Strings.CamouflageSystem));
		Host.Run(7f);
		Assert.Equal(Strings.Restricted, RowState(Strings.NetworkInterface));
		Assert.Contains(Enumerable.Range(0, 50).Select(i => { Host.Frame(); return RowState(Strings.CamouflageSystem); }), state => state == Strings.Attention);

		Tap(KeyCode.Space);
		Assert.False(Shows(Strings.PublicDeathImminent));
		Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.Space);
		Assert.True(Shows(Strings.PublicDeathImminent));
		Tap(KeyCode.Space);
		Assert.Equal(Strings.Enabled, RowState(Strings.CamouflageSystem));
		Assert.True(Shows(Strings.PressAgainToExit));
		Assert.False(calledBack);

		Tap(KeyCode.Escape);
		Assert.True(calledBack);
		Assert.False(StatusScreen.instance.enabled);
		Assert.True(Samus.instance.enabled);
		Assert.Empty(Host.exceptions);
	}

	// Using a log walks the player to it and opens it, freezing the game; it is added to
	// the logs once, the first close explains the logs, and the menu's Logs list opens it again.
	[Fact]
	public void ALogReadInTheLevelIsKeptAndReReadFromTheMenu()
	{
		LoadLevel();
		LogPickup log = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("PowerCellLog");
			go.transform.position = Samus.instance.transform.position + new Vector3(1f, 0f, 0f);
			log = go.AddComponent<LogPickup>();
			log.conversationName = "Log_PowerCell";
			log.wwiseEventName = "E2_PickupPaperNote";
		});
		Host.Frame();
		log.SendMessage("Used");
		Host.Run(3f);
		Assert.Contains(Host.guiText, text => text.StartsWith(Strings.lvl2MaintenencePowerCellNotice));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(new[] { log }, Inventory.viewedLogs);

		Tap(KeyCode.Space);
		Assert.True(Shows(Strings.viewingLogsTitle));
		Tap(KeyCode.Space);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Samus.State.Idle, Samus.state);

		Tap(KeyCode.Escape);
		Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.Return);
		Assert.True(Shows(Strings.RunLogView) && Shows(">" + Strings.GetLocTextWithKey("Default")));
		Tap(KeyCode.Return);
		Assert.Contains(Host.guiText, text => text.StartsWith(Strings.lvl2MaintenencePowerCellNotice));
		Tap(KeyCode.Space);
		Assert.False(DialogueSystem.main.enabled);
		Assert.True(InGameMenu.instance.enabled && Shows(">" + Strings.back));
		Assert.Single(Inventory.viewedLogs);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// The player draws the weapon (right mouse button held), whose flashlight lights a data point
	/// (on the scannable layer) on its beam: the flashlight's trigger touches it, and
	/// FlashLightRaycast gives it focus.
	/// </summary>
	static DataPoint FocusedDataPoint(DataPoint.Type type, System.Action<GameObject> build = null)
	{
		Host.Hold(KeyCode.Mouse1, true);
		Host.Run(2f);
		DataPoint dataPoint = null;
		Host.Build(() =>
		{
			Transform beam = Samus.instance.flashlightLineCaster.transform;
			GameObject go = new GameObject("BrokenPipe");
			go.transform.position = beam.position + beam.TransformDirection(Vector3.up) * 2f;
			go.layer = 12;
			go.AddComponent<MeshRenderer>();
			dataPoint = go.AddComponent<DataPoint>();
			dataPoint.text = "A broken pipe.";
			dataPoint.type = type;
			if (build != null) build(go);
		});
		Host.Frame();
		dataPoint.SendMessage("OnTriggerEnter", Samus.instance.flashlightColllider.GetComponent<Collider>());
		return dataPoint;
	}

	// The focused data point shows its text and counts as found; its radial menu, held
	// open on the menu key, slows time, steps to Use and down to the items, and on release uses
	// the chosen item on the object, which answers with its own line.
	[Fact]
	public void ADataPointsRadialMenuUsesTheChosenItemOnTheFocusedObject()
	{
		LoadLevel();
		Inventory.inventory.Add(new Item("Wire", "A length of wire", "wire", null));
		DataPoint dataPoint = FocusedDataPoint(DataPoint.Type.Use, go =>
		{
			UselessItemText failText = go.AddComponent<UselessItemText>();
			failText.itemUIDs = new[] { "wire" };
			failText.failStrings = new[] { "iCant" };
		});
		Host.Run(1f);
		Assert.True(Shows("A broken pipe."));
		Assert.True(dataPoint.hasBeenActivated);
		Assert.True(Shows(UserData.dataPointsFound + "/" + UserData.dataPoints));

		Host.Hold(KeyCode.LeftShift, true);
		Host.Run(0.1f);
		Assert.True(Shows(Strings.Cancel));
		Assert.Equal(0.001f, Time.timeScale);
		Tap(KeyCode.D, 0.1f);
		Assert.True(Shows(Strings.Interact));
		Tap(KeyCode.S, 0.1f);
		Assert.True(Shows("A length of wire"));
		Host.Hold(KeyCode.LeftShift, false);
		Host.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("wire", Inventory.selectedItem.uid);
		Assert.True(Shows(Strings.iCant));
		Assert.Empty(Host.exceptions);
	}

	// The console types a line a character at a time over the game, and a line written
	// to fade leaves by itself: here the network command of a data point while the network
	// interface is still disabled.
	[Fact]
	public void TheConsoleTypesItsLineOnScreenAndAFadingLineLeavesByItself()
	{
		LoadLevel();
		FocusedDataPoint(DataPoint.Type.Observe);
		Host.Run(1f);
		Host.Hold(KeyCode.LeftShift, true);
		Host.Run(0.1f);
		Tap(KeyCode.A, 0.1f);
		Assert.True(Shows(Strings.Nwork));
		Host.Hold(KeyCode.LeftShift, false);
		Host.Run(0.1f);
		string line = Strings.networkInterfaceDisabled;
		Assert.Contains(Host.guiText, text => text.Length > 0 && text.Length < line.Length && line.StartsWith(text));
		Host.Run(1f);
		Assert.True(Shows(line));
		Host.Run(BlurryTextWriter.instance.lineTime);
		Assert.False(Shows(line));
		Assert.Empty(Host.exceptions);
	}

	// The HUD draws the shield and life support as bars of the player's share left; the pause
	// menu hides it and gives it back once the player has the weapon.
	[Fact]
	public void HudBarsFollowThePlayerAndThePauseMenuHidesThem()
	{
		LoadLevel();
		UserData.canShoot = true;
		InGameHUD.instance.enabled = true;
		Host.Frame();
		string full = "|" + new string('-', 23) + "|";
		Assert.True(Shows(Strings.Shield) && Shows(Strings.lifeSupport));
		Assert.Equal(2, Host.guiText.Count(text => text == full));
		Samus.instance.energy = Samus.instance.energyOnStart / 2f;
		Host.Frame();
		Assert.True(Shows("|" + new string('-', 12) + new string(' ', 11) + "|") && Shows(full));

		Tap(KeyCode.Escape);
		Assert.False(Shows(Strings.Shield));
		Tap(KeyCode.Return);
		Assert.True(Shows(Strings.Shield));
		Assert.Empty(Host.exceptions);
	}

	// The status key leaves the game alone while a conversation or a scene holds the player.
	[Fact]
	public void StatusKeyDoesNotOpenTheMenuWhileAScriptHoldsThePlayer()
	{
		LoadLevel();
		Samus.instance.transferToNIS = true;
		Tap(KeyCode.Escape);
		Assert.False(InGameMenu.instance.enabled);
		Assert.False(Shows(Strings.RunMenu));
		Assert.Equal(1f, Time.timeScale);
	}

	// Opened from the pause menu, the status screen refuses a locked subsystem and goes back to
	// the menu with the cursor on its row.
	[Fact]
	public void StatusScreenFromTheMenuRefusesALockedSubsystemAndReturnsToTheMenu()
	{
		LoadLevel();
		UserData.hasSeenStatusIntro = true;
		Tap(KeyCode.Escape);
		Tap(KeyCode.S, 0.1f);
		Tap(KeyCode.Return, 1.2f);
		Assert.True(StatusScreen.instance.enabled);
		Assert.Equal(Strings.Restricted, RowState(Strings.NetworkInterface));
		Tap(KeyCode.Space);
		Assert.True(Shows(Strings.AccessRestricted));
		Tap(KeyCode.Escape);
		Assert.False(Shows(Strings.AccessRestricted));
		Tap(KeyCode.Escape);
		Assert.False(StatusScreen.instance.enabled);
		Assert.True(InGameMenu.instance.enabled);
		Assert.True(Shows(Strings.RunMainMenu) && Shows(">" + Strings.status_PrimaryOperating));
		Tap(KeyCode.Return, 1.2f);
		Assert.True(StatusScreen.instance.enabled);
		Assert.Empty(Host.exceptions);
	}

	// Lines that do not fade stay, even in frozen time, until written over or cleared; they type
	// on real time, and only a line written with its sound posts the typing sound on the console.
	[Fact]
	public void ConsoleLinesThatDoNotFadeStayUntilClearedAndTypeInFrozenTime()
	{
		LoadLevel();
		Time.timeScale = 0f;
		BlurryTextWriter.instance.WriteLine(1, Strings.IntrusionDetected, false);
		BlurryTextWriter.instance.WriteLine(2, "...", false);
		Host.Run(1f);
		Assert.True(Shows(Strings.IntrusionDetected) && Shows("..."));
		Assert.Null(BlurryTextWriter.instance.GetComponent<UI_TypeConsoleCharacter>());

		Time.timeScale = 1f;
		BlurryTextWriter.instance.WriteLine(2, Strings.UserDeathImminent, false, true);
		Host.Run(BlurryTextWriter.instance.lineTime + 1f);
		Assert.True(Shows(Strings.IntrusionDetected) && Shows(Strings.UserDeathImminent));
		Assert.False(Shows("..."));
		Assert.NotNull(BlurryTextWriter.instance.GetComponent<UI_TypeConsoleCharacter>());

		BlurryTextWriter.instance.Clear();
		Host.Frame();
		Assert.False(Shows(Strings.IntrusionDetected) || Shows(Strings.UserDeathImminent));
		Assert.Empty(Host.exceptions);
	}

	// Every style a script names is in the skin it draws with, and ResizeGUI fits the font sizes
	// to the screen after a resolution change.
	[Fact]
	public void SkinsHoldTheNamedStylesAndResizeToTheScreen()
	{
		LoadLevel();
		GUI.skin = GlobalGUI.hudSkin;
		GUIStyle centered = "32Centered";
		Assert.Contains(centered, GlobalGUI.hudSkin.customStyles);
		Assert.Equal(21, centered.fontSize);
		Assert.Contains((GUIStyle)"SelectedMenuOption", GlobalGUI.hudSkin.customStyles);
		GUI.skin = GlobalGUI.mainSkin;
		Assert.Contains((GUIStyle)"DataPointWindowText", GlobalGUI.mainSkin.customStyles);

		Screen.SetResolution(1920, 1080, true);
		GlobalGUI.instance.ResizeGUI();
		Assert.Equal(32, centered.fontSize);
	}

	// Holding the activate key, as the hint says, leaves the intro for the first level through the
	// loading screen, marking the skip so the intro's own scripts do not load their next scene; a
	// tap does not skip, and a new intro starts unskipped.
	[Fact]
	public void HoldingActivateSkipsTheIntroToTheFirstLevel()
	{
		Inputs.ConfigureForKeyboardMouse();
		Host.Build(() =>
		{
			new GameObject("GlobalGUI").AddComponent<GlobalGUI>();
			new GameObject("IntroSkipper").AddComponent<IntroSkipper>();
		});
		Host.Press(Inputs.keyActivate);
		Host.Run(1.5f);
		Assert.False(IntroSkipper.skipping);
		Assert.Contains(Strings.HoldToSkip, Host.guiText);

		Host.Hold(Inputs.keyActivate, true);
		for (int i = 0; i < 100 && !IntroSkipper.skipping; i++) Host.Frame();
		Host.Hold(Inputs.keyActivate, false);
		Assert.True(IntroSkipper.skipping);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("Level1", LoadingScreen.levelToLoad);

		Host.Build(() => new GameObject("IntroSkipper").AddComponent<IntroSkipper>());
		Assert.False(IntroSkipper.skipping);
	}

	// The after-wipe screen starts the escape music when it comes on, and fades it out when the
	// end-boss sequence no longer needs it.
	[Fact]
	public void AfterWipeScreenPlaysTheEscapeMusicUntilItIsNoLongerNecessary()
	{
		Host.LoadLevel("Level2");
		Host.Build(() => new GameObject("AfterWipeScreen").AddComponent<AfterWipeScreen>());
		Host.Frame();
		AudioSource music = AfterWipeScreen.instance.GetComponent<Area2_MainframeEscape>().GetComponent<AudioSource>();
		Assert.True(music.volume > 0f);
		AfterWipeScreen.instance.MusicNoLongerNecessary();
		Host.Run(2.5f);
		Assert.Equal(0f, music.volume);
		Assert.Empty(Host.exceptions);
	}

	// FadeIn, sent by the maintenance escape scene, brings the area's materials up to full over
	// the fade time.
	[Fact]
	public void AreaFaderFadesTheAreaIn()
	{
		MeshRenderer wall = null;
		AreaFader fader = null;
		Host.Build(() =>
		{
			GameObject area = new GameObject("Area");
			fader = area.AddComponent<AreaFader>();
			GameObject child = new GameObject("Wall");
			child.transform.parent = area.transform;
			wall = child.AddComponent<MeshRenderer>();
		});
		fader.SendMessage("FadeIn");
		Host.Run(fader.fadeTime / 2f);
		float half = wall.material.GetFloat("_Modulator");
		Assert.InRange(half, 0.3f, 0.7f);
		Host.Run(fader.fadeTime / 2f + 0.1f);
		Assert.Equal(1f, wall.material.GetFloat("_Modulator"));
	}
}
