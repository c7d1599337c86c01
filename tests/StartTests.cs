/*
 * Drives the game from its first scene by stepping frames through Host and pressing keys, then
 * checks which level is loaded, the GUI text drawn and the statics the menus write (SaveManager,
 * UserData, Screen, PlayerPrefs, Strings, Inputs). Most tests enter through ToMainMenu; the
 * new-game test first saves in Level1 so the menu finds slots holding saves.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game from its splash screen: the main menu and its screens, driven by keys, and a new game
/// through the intro to the first level, all on the example's own scenes.
/// </summary>
public class StartTests : GameTest
{
	static void RunUntilLevel(string level, float seconds)
	{
		// Steps one frame at a time until the named level is loaded or the frame budget, seconds
		// divided by Host.frameTime, runs out; at a frame time of 0.02, ten seconds allows up to
		// 500 frames.
		for (int i = 0; i < seconds / Host.frameTime && Application.loadedLevelName != level; i++) Host.Frame();
		// Fails here when the budget ran out before the level loaded.
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void SplashScreenLeadsToTheMainMenu()
	{
		Host.LoadLevel(Scenes.levels[0]);
		Host.Run(5f);
		Assert.Equal("SplashScreen", Application.loadedLevelName);

		Host.Run(5f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Contains(">" + Strings.RunTheFall, Host.guiText);
		Assert.Contains(">" + Strings.Play, Host.guiText);
		Assert.Contains(">" + Strings.Exit, Host.guiText);
		Assert.Empty(Host.exceptions);
	}

	// Start New on a slot that holds a save clears that slot, not the one chosen before.
	[Fact]
	public void NewGameOverASaveGoesThroughTheIntroToLevel1WithItsSlotCleared()
	{
		// A game saved in Level1 into slots 1 and 2; slot 1 stays the last one chosen.
		Host.LoadLevel("Level1");
		Host.Run(0.1f);
		UserData.AddMeritPoint();
		foreach (int slot in new[] { 1, 2 })
		{
			SaveManager.saveSlot = slot;
			SaveManager.Save();
		}
		// The chosen slot stays 1 while the menu keys below pick slot 2, so clearing slot 2 shows
		// that Start New clears the slot it was used on.
		SaveManager.saveSlot = 1;
		ToMainMenu();

		Key(KeyCode.Return);
		Key(KeyCode.DownArrow);
		Key(KeyCode.RightArrow);
		Key(KeyCode.Return);
		// The warning appears only because the picked slot holds a save.
		Assert.Contains(Strings.StartNewGameWarning, Host.guiText);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Key(KeyCode.Return);
		RunUntilLevel("Intro_Adjusted", 10f);
		Host.Frame();
		// Checked one frame after the intro loads: slot 2 and its merit points are gone while slot
		// 1 keeps its save.
		Assert.False(SaveManager.hasSlot2SaveData);
		Assert.Equal(0, UserData.level2MeritPoints);
		Assert.True(SaveManager.hasSlot1SaveData);

		RunUntilLevel("Intro_2_Flipped", 20f);
		RunUntilLevel("Loading", 10f);
		RunUntilLevel("Level1", 5f);
		Host.Run(1.5f);
		Assert.Equal(2, SaveManager.saveSlot);
		Assert.Equal(Samus.State.WakingUp, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void SettingsChangedAndAppliedTakeEffectAndAreKept()
	{
		ToMainMenu();
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);
		Assert.Contains(">" + Strings.ScreenResolution + ": 1280 X 720", Host.guiText);

		Key(KeyCode.RightArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.RightArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.RightArrow);
		Key(KeyCode.DownArrow);
		Key(KeyCode.Return);

		// The keys change the resolution, turn fullscreen off and pick French, and the last Return
		// applies them; PlayerPrefs then keeps the width and the fullscreen flag.
		Assert.Equal(1366, Screen.width);
		Assert.Equal(768, Screen.height);
		Assert.False(Screen.fullScreen);
		Assert.Equal(1366, PlayerPrefs.GetInt("ResolutionWidth", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("Fullscreen", 1));
		Assert.Equal(Strings.CurrentLanguage.French, Strings.currentLanguage);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void BrightnessRaisedOnTheCalibrationScreenReachesUserData()
	{
		ToMainMenu();
		Key(KeyCode.Return);
		Key(KeyCode.Return);
		Assert.Contains(Strings.RaiseBrightness, Host.guiText);

		Host.Hold(KeyCode.D, true);
		Host.Run(1f);
		Host.Hold(KeyCode.D, false);
		Key(KeyCode.Return);

		// Holding D for one second raises brightness to 2, compared to one decimal place.
		Assert.Equal(2f, UserData.brightness, 1);
		Assert.Contains(">" + Strings.StartingNewGame, Host.guiText);
	}

	[Fact]
	public void ExitQuits()
	{
		ToMainMenu();
		for (int i = 0; i < 3; i++) Key(KeyCode.DownArrow);
		// Moving onto Exit alone does not quit; only Return does.
		Assert.False(Host.quitRequested);

		Key(KeyCode.Return);
		Assert.True(Host.quitRequested);
	}

	[Fact]
	public void KeyboardDrivesTheMenuAndAGamepadButtonSwitchesTheKeyNames()
	{
		ToMainMenu();
		Key(KeyCode.S);
		Key(KeyCode.S);
		Key(KeyCode.S);
		Key(KeyCode.W);
		Key(KeyCode.Space);
		Assert.Equal(Inputs.ControlType.WindowsKeyboard, Inputs.controlType);
		Assert.Contains(">" + Strings.LoadingCredits, Host.guiText);
		Assert.Contains("Press [" + Strings.escape + "] to go back", Host.guiText);

		// A gamepad button switches the control type, and the key names in the GUI text switch
		// with it.
		Key(KeyCode.JoystickButton3);
		Assert.Equal(Inputs.ControlType.WindowsController, Inputs.controlType);
		Assert.Contains("Press [B] to go back", Host.guiText);

		Key(KeyCode.JoystickButton1);
		Assert.Contains(">" + Strings.Play, Host.guiText);
		Assert.DoesNotContain(">" + Strings.LoadingCredits, Host.guiText);
	}
}
