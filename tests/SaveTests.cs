using System.Reflection;
using UnityEngine;
using Xunit;
using static Robots;

/// <summary>
/// Saving progress into a slot and continuing it: what a save records, what a load brings back,
/// and the slot rules they rest on.
/// </summary>
public class SaveTests : GameTest
{
	/// <summary>
	/// A level holding a save point that removes a gate once the save is loaded.
	/// </summary>
	static GameObject gate;

	static void LevelWithASavePoint()
	{
		InLevel(level =>
		{
			gate = new GameObject("Gate");
			SaveTrigger trigger = new GameObject("SavePoint").AddComponent<SaveTrigger>();
			trigger.stuffToDestroy = new[] { gate };
		});
	}

	/// <summary>
	/// Plays on to the save point in slot 2 with the weapon, a music state and the player's place.
	/// </summary>
	static void SaveAtTheSavePoint()
	{
		NewGame(2);
		UserData.canShoot = true;
		AudioWrapper.SetMusicState("Area1_Music", "Curious");
		Samus.instance.transform.position = new Vector3(12f, 3f, 0f);
		Samus.instance.SetOrientationToLeft();
		Object.FindObjectsOfType<SaveTrigger>()[0].SendMessage("TriggerEntered");
		Host.Frame();
	}

	// A save point entered saves the game into the chosen slot, and only that slot then
	// shows a save; the save point is gone, its gate not yet.
	[Fact]
	public void ASavePointSavesTheGameIntoTheChosenSlot()
	{
		LevelWithASavePoint();
		SaveAtTheSavePoint();
		Assert.Empty(Object.FindObjectsOfType<SaveTrigger>());
		Assert.True(gate != null);
		SaveManager.CheckForSaveSlotContent();
		Assert.True(SaveManager.hasSlot2SaveData);
		Assert.False(SaveManager.hasSlot1SaveData || SaveManager.hasSlot3SaveData);
		Assert.Empty(Host.exceptions);
	}

	// After a fresh start, Continue on the slot in the main menu goes back into the saved
	// level with its flags (the weapon turns the level's HUD on), music state, the player's place
	// and facing, and the save point's hook removing what it names.
	[Fact]
	public void ContinueInTheMainMenuGoesBackIntoTheSavedGame()
	{
		LevelWithASavePoint();
		SaveAtTheSavePoint();
		// A fresh start of the program: no object of the last level is left, nor a static holding
		// one, nor its progress.
		Host.Reset();
		foreach (System.Type type in typeof(SaveManager).Assembly.GetTypes())
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(Object).IsAssignableFrom(field.FieldType) && !field.IsInitOnly && !type.ContainsGenericParameters) field.SetValue(null, null);
		AudioWrapper.ResetOnLoad();
		AudioWrapper.currentMusicState = null;
		UserData.canShoot = false;

		ToMainMenu();
		foreach (KeyCode key in new[] { KeyCode.Return, KeyCode.DownArrow, KeyCode.Return }) Key(key);
		for (int i = 0; i < 1000 && (Application.loadedLevelName != "Level1" || Object.FindObjectsOfType<SaveManager>().Length > 0); i++)
			Host.Frame();

		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(UserData.canShoot);
		Assert.True(InGameHUD.instance.enabled);
		Assert.Equal("Curious", AudioWrapper.currentMusicState);
		// Put back a unit above the saved place, clear of the floor.
		Assert.Equal(12f, Samus.instance.transform.position.x);
		Assert.True(Samus.instance.transform.position.y > 3f);
		Assert.True(Samus.facingLeft);
		Assert.Empty(Object.FindObjectsOfType<SaveTrigger>());
		Assert.True(gate == null);
		Assert.Empty(Host.exceptions);
	}

	// The weapon leaves its parent when the rat is killed and then saves (its tutorial's
	// end); a load finds it again by its name: the weapon stays and the rat does not come back.
	[Fact]
	public void TheWeaponSavedOffTheKilledRatStaysAndTheRatDoesNotComeBack()
	{
		InLevel(level =>
		{
			GameObject corner = Obj("RatCorner");
			BlasterPickup blaster = RatWithBlaster(Obj("Rat", corner.transform), Obj("Blaster", corner.transform));
			blaster.dataPoint = blaster.gameObject.AddComponent<DataPoint>();
			blaster.dataPoint.text = "A weapon stuck on a rat.";
			blaster.particle = blaster.blood = blaster.bloodMist = Hidden("Blood", blaster.transform);
			blaster.hiddenPan = Hidden("Pan");
			blaster.ratsNest = Obj("RatsNest");
		});
		NewGame(1);
		BlasterPickup pickup = Object.FindObjectsOfType<BlasterPickup>()[0];
		pickup.SendMessage("WiFi");
		Host.Run(2.5f);
		pickup.SendMessage("FullScreenTutorialCallBack");

		LoadSave();
		Assert.True(UserData.canShoot);
		Assert.Empty(Object.FindObjectsOfType<Rat>());
		Assert.Empty(Host.exceptions);
	}

	// Values set since the last save are held back: a load drops them, and a key never saved
	// reads as the caller's default.
	[Fact]
	public void ALoadReturnsToTheLastSaveAndDropsWhatWasSetSince()
	{
		NewGame(1);
		SaveManager.SetInt("hasThoughtCars", 1);
		SaveManager.Save();
		SaveManager.SetInt("hasThoughtCars", 0);
		SaveManager.SetInt("neverSaved", 5);
		Assert.Equal(5, SaveManager.GetInt("neverSaved", 7));

		LoadSave();
		Assert.Equal(1, SaveManager.GetInt("hasThoughtCars", 0));
		Assert.Equal(7, SaveManager.GetInt("neverSaved", 7));
		Assert.Equal("fallback", SaveManager.GetString("neverSaved", "fallback"));
	}

	// A new game empties its slot and starts without progress, items or read logs; the other
	// slots keep their saves.
	[Fact]
	public void ClearingTheSlotStartsFromNothingAndLeavesTheOthers()
	{
		NewGame(1);
		UserData.canShoot = true;
		SaveManager.Save();
		SaveManager.saveSlot = 3;
		SaveManager.Save();
		Inventory.inventory.Add(new Item("Wire", "A length of wire", "wire", null));

		SaveManager.ClearCurrentSaveSlot();
		Assert.False(SaveManager.hasSlot3SaveData);
		Assert.True(SaveManager.hasSlot1SaveData);
		Assert.False(UserData.canShoot);
		Assert.Empty(Inventory.inventory);
		Assert.Equal(0, SaveManager.GetInt("canShoot", 0));

		SaveManager.saveSlot = 1;
		LoadSave();
		Assert.True(UserData.canShoot);
	}

	// Semi-automatic fire is progress like the rest: loading a save made without it takes it away,
	// and a new game in the slot starts without it and does not save it back.
	[Fact]
	public void SemiAutoIsGoneAfterLoadingASaveWithoutItAndAfterANewGame()
	{
		NewGame(1);
		SaveManager.Save();
		UserData.hasSemiAuto = true;
		LoadSave();
		Assert.False(UserData.hasSemiAuto);

		UserData.hasSemiAuto = true;
		SaveManager.Save();
		NewGame(1);
		Assert.False(UserData.hasSemiAuto);
		SaveManager.Save();
		LoadSave();
		Assert.False(UserData.hasSemiAuto);
	}

	/// <summary>
	/// The grocery store's breaker box with the hanging light that its power brings down.
	/// </summary>
	static void BreakerBox()
	{
		ElectricalBox box = Obj("ElectricalBox", null, 4f).AddComponent<ElectricalBox>();
		box.gameObject.AddComponent<MeshRenderer>();
		box.gameObject.AddComponent<DataPoint>().text = "A breaker box.";
		box.anim = Anim(Obj("BoxDoor", box.transform), "Open", "Close");
		box.lightAnim = Anim(Obj("HangingLight"), "Damage");
		box.lightCollider = Hidden("LightCollider", box.lightAnim.transform);
		box.sparks = Hidden("Sparks", box.lightAnim.transform);
		GameObject lightDP = Obj("LightDP", box.lightAnim.transform);
		lightDP.AddComponent<MeshRenderer>();
		box.lightDP = lightDP.AddComponent<DataPoint>();
		box.lightDP.text = "A light.";
		box.lightMat = new Material((Shader)null);
		box.lights = new Light[] { Obj("Light1").AddComponent<Light>(), Obj("Light2").AddComponent<Light>(), Obj("Light3").AddComponent<Light>() };
		box.lightCamPoint = box.camPoint = box.lightAnim.transform;
		box.celingPanelDP = Hidden("CelingPanelDP");
		box.lightSoundPoint = box.lightAnim.gameObject;
	}

	// The breaker box loaded with its power on is open already: using it again does not open it
	// anew, and its power is still on after the next save and load.
	[Fact]
	public void TheBreakerBoxLoadedWithItsPowerOnKeepsItWhenUsedAgain()
	{
		InLevel(level => BreakerBox());
		NewGame(1);
		SaveManager.AddGameObjectToSaveList(Object.FindObjectsOfType<ElectricalBox>()[0].gameObject, "LightsOn");
		SaveManager.Save();
		LoadSave();
		Host.Run(0.5f);

		Object.FindObjectsOfType<ElectricalBox>()[0].SendMessage("Used");
		Host.Run(0.5f);
		Assert.Contains(Strings.itsAlreadyOpen, Host.guiText);
		Host.Run(5f);
		Assert.Equal(Samus.State.Idle, Samus.state);
		SaveManager.Save();
		LoadSave();
		Host.Run(0.5f);
		Assert.True(Object.FindObjectsOfType<ElectricalBox>()[0].celingPanelDP.activeInHierarchy);
		Assert.Empty(Host.exceptions);
	}

	// An object registered twice keeps one entry, with the later argument: the lab's PDA counts as
	// read on a load only when its read tag came last.
	[Fact]
	public void TheLaterArgumentOfAnObjectIsTheOneItsHookGets()
	{
		InLevel(level => new GameObject("ScavengerPDA").AddComponent<LabPDA>());
		NewGame(1);
		GameObject pda = Object.FindObjectsOfType<LabPDA>()[0].gameObject;
		SaveManager.AddGameObjectToSaveList(pda, "Unread");
		SaveManager.AddGameObjectToSaveList(pda, "ReadScavLog");
		SaveManager.Save();
		LoadSave();
		Assert.Single(Inventory.viewedLogs);

		pda = Object.FindObjectsOfType<LabPDA>()[0].gameObject;
		SaveManager.AddGameObjectToSaveList(pda, "Unread");
		SaveManager.Save();
		LoadSave();
		Assert.Empty(Inventory.viewedLogs);
	}
}
