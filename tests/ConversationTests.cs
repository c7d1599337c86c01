using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Conversations, computer screens and test stations: a conversation
/// built by name and shown by the dialogue system, a terminal's screens, and a test station passed
/// for a merit point; and the merit points' achievements. English lines go on by themselves once typed; the last line of a
/// conversation waits for the dialogue key.
/// </summary>
public class ConversationTests : GameTest
{
	/// <summary>
	/// Loads a level with the player and the dialogue system in it; a tap of Q hands the controls
	/// to the keyboard, as the game does with the device last used.
	/// </summary>
	static void StartLevel()
	{
		Host.LoadLevel("Level2");
		Host.Press(KeyCode.Q);
		Host.Run(0.1f);
	}

	static bool Shows(string text)
	{
		return Host.guiText.Any(t => t.Contains(text));
	}

	/// <summary>
	/// Picks an option of the menu on screen: the cursor moves down from the first option, and the
	/// key that confirms is taken once the menu has been up for half a second.
	/// </summary>
	static void Pick(string option, int downs = 0)
	{
		Assert.True(RunUntil(() => Shows(">" + option), 10f), "no menu with " + option);
		for (int i = 0; i < downs; i++)
		{
			Host.Press(KeyCode.S);
			Host.Frame();
		}
		Host.Run(0.6f);
		Host.Press(KeyCode.Space);
		Host.Frame();
	}

	/// <summary>
	/// Waits for a line to be typed in full, then steps on with the dialogue key.
	/// </summary>
	static void Close(string line)
	{
		Assert.True(RunUntil(() => Shows(line), 10f), "no line " + line);
		Host.Run(0.2f);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
	}

	/// <summary>
	/// A data point as a level holds it, on an object that the camera can see.
	/// </summary>
	static DataPoint Point(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<MeshRenderer>();
		DataPoint point = go.AddComponent<DataPoint>();
		point.text = name + " text";
		return point;
	}

	// A speaker's conversation, from Talk to DialogueEnd, through a gate and a menu.
	[Fact]
	public void TalkingToASpeakerRunsItsConversationToDialogueEnd()
	{
		StartLevel();
		CrucifiedBob bob = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("CrucifiedBob");
			bob = go.AddComponent<CrucifiedBob>();
			bob.myMat = new Material((Shader)null);
			bob.dataPointWiFi = Point("WiFiPoint");
			bob.dataPointTalk = Point("TalkPoint");
			bob.rat = new GameObject("Rat");
			bob.rat.SetActive(false);
			bob.scaredRat = new GameObject("ScaredRat");
			bob.scaredRat.SetActive(false);
		});
		Host.Frame();

		bob.SendMessage("Talk");
		// Not talked to yet: the gate takes the first branch, whose line calls back to the speaker.
		Assert.True(RunUntil(() => Shows("Another unit. You woke me up."), 5f));
		Assert.True(bob.isMyFriend);
		Pick("Leave", 1);
		Close("I have to go.");

		Assert.False(DialogueSystem.main.enabled);
		Assert.False(bob.rat.activeInHierarchy);
		Assert.NotEqual(Samus.State.NIS, Samus.state);
		Assert.False(Samus.instance.transferToNIS);
		// The first talk is saved.
		SaveManager.CheckForSaveSlotContent();
		Assert.True(SaveManager.hasSlot1SaveData);

		// Talked to: the gate now takes the second branch.
		bob.SendMessage("Talk");
		Assert.True(RunUntil(() => Shows("You came back."), 5f));
		Assert.Empty(Host.exceptions);
	}

	// A computer screen opened, its season set through its menus, and left.
	[Fact]
	public void MaintenanceTerminalSetsTheSeasonAndIsLeft()
	{
		StartLevel();
		DomesticMantinenceComputer terminal = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("DomesticMantinenceComputer");
			go.transform.position = new Vector3(1.5f, 0f, 0f);
			terminal = go.AddComponent<DomesticMantinenceComputer>();
		});
		// The vent's wires have been fixed, which lets the date be set.
		DomesticMantinenceComputer.canSetDate = true;
		Host.Frame();

		terminal.SendMessage("Used");
		Pick(Strings.lvl2DomesticTerminalQ4, 3);
		Assert.True(RunUntil(() => Shows(Strings.lvl2DomesticTerminalSeasonSummer), 1f));
		Pick(Strings.lvl2DomesticTerminalManuallySetDate);
		Assert.Equal(Strings.lvl2DomesticTerminalSeasonAutumn, DomesticMantinenceComputer.season);
		Assert.True(RunUntil(() => Shows(Strings.lvl2DomesticTerminalSeasonAutumn), 1f));
		Pick(Strings.quit, 2);

		Assert.False(DialogueSystem.main.enabled);
		Assert.True(RunUntil(() => Samus.state != Samus.State.NIS, 3f));
		Assert.False(Samus.instance.transferToNIS);
		Assert.Empty(Host.exceptions);
	}

	// The mainframe terminal used: its screen glitches out, the droid grabs the player, and
	// the droid's conversation waits for the player.
	[Fact]
	public void TheMainframeTerminalsAmbushWaitsForThePlayer()
	{
		StartLevel();
		MainframeTerminal terminal = null;
		Host.Build(() =>
		{
			terminal = Robots.Obj("MainframeTerminal", null, 1.5f).AddComponent<MainframeTerminal>();
			terminal.walkToPoint = Robots.Obj("WalkToPoint", null, 1.5f).transform;
			terminal.stage1Screen = Robots.Obj("MainframeScreen");
			terminal.stage1Screen.AddComponent<MainframeScreen>();
			terminal.grabAnimationClip = Host.Clip(4f, false);
			terminal.grabbyDroid = Robots.Hidden("GrabbyDroid");
			Robots.Anim(terminal.grabbyDroid, "Grab");
			terminal.ripParticles = Robots.Hidden("RipParticles");
		});
		Host.Frame();

		terminal.SendMessage("Used");
		// The player walks up, the screen opens and glitches out, and the droid grabs the player.
		Assert.True(RunUntil(() => Shows("Your life support is mine now."), 20f));
		Assert.True(terminal.grabbyDroid.activeInHierarchy);
		// The droid's line waits for the dialogue key.
		Host.Run(3f);
		Assert.True(DialogueSystem.main.enabled);
		Assert.True(Shows("Your life support is mine now."));
		Assert.Empty(Host.exceptions);
	}

	// A test station passed after its scan gives a merit point.
	[Fact]
	public void PassingATestStationGivesAMeritPoint()
	{
		StartLevel();
		UserData.level2MeritPoints = 3;
		UserData.hasSeenCrucifictions = false;
		FlowerVase.hasFlowers = true;
		DomesticMantinenceComputer.season = Strings.lvl2DomesticTerminalSeasonWinter;
		DiningRoomTestSpeaker speaker = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("DiningRoomTestSpeaker");
			go.transform.position = new Vector3(1f, 0f, 0f);
			speaker = go.AddComponent<DiningRoomTestSpeaker>();
			speaker.conversationName = "Dining Room 1_1";
			speaker.conversationEndName = "Dining Room 1_2";
			speaker.myRenderer = go.AddComponent<MeshRenderer>();
			speaker.ray = new GameObject("Ray");
			speaker.ray.SetActive(false);
		});
		Host.Frame();

		speaker.SendMessage("Talk");
		Assert.True(RunUntil(() => Shows(">Ask for a scan"), 10f));
		// The option about the crosses stays hidden until the crosses have been seen.
		Assert.True(Shows(">Complain about the task"));
		Assert.False(Shows(">Ask about the crosses"));
		Pick("Ask for a scan");
		Close("The flowers are in place.");
		Assert.True(RunUntil(() => speaker.ray.activeInHierarchy, 1f));
		// Flowers with the season set to winter take the third branch of the scan's gate.
		Close("The flowers match the season. Test passed.");

		Assert.Equal(4, UserData.level2MeritPoints);
		Assert.Equal(4, SaveManager.GetInt("level2MeritPoints", 0));
		Assert.False(speaker.ray.activeInHierarchy);
		Assert.NotEqual(Samus.State.NIS, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	// The merit points that are achievements are granted through Steam while it runs: the
	// fourth, reached without Steam, grants nothing then or later; the eighth does, and is stored.
	[Fact]
	public void MeritPointAchievementsAreGrantedOnlyThroughSteam()
	{
		UserData.level2MeritPoints = 3;
		UserData.AddMeritPoint();
		Steamworks.StatsInterface stats = (Steamworks.SteamInterface = new Steamworks.Interface()).Stats;
		for (int i = 0; i < 4; i++) UserData.AddMeritPoint();

		Assert.Equal(8, UserData.level2MeritPoints);
		Assert.Equal(new[] { "Validated" }, stats.achieved);
		Assert.Equal(1, stats.stores);
	}

	[Fact]
	public void AnOptionThatIsNotAccessibleCannotBeChosen()
	{
		StartLevel();
		UserData.level2MeritPoints = 7;
		UserData.canLie = false;
		PartyTestSpeaker speaker = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("PartyTestSpeaker");
			go.transform.position = new Vector3(1f, 0f, 0f);
			speaker = go.AddComponent<PartyTestSpeaker>();
			speaker.myRenderer = go.AddComponent<MeshRenderer>();
			speaker.killTubeAnim = new GameObject("KillTube").AddComponent<Animation>();
			speaker.stuffToEnable = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				speaker.stuffToEnable[i] = new GameObject("Corpse");
				speaker.stuffToEnable[i].SetActive(false);
			}
		});
		Host.Frame();

		speaker.SendMessage("Talk");
		Close("The party is ready.");
		// Lying is shown but cannot be reached: the cursor stays on the truth.
		Assert.True(RunUntil(() => Shows(">Lie"), 5f));
		Pick("Tell the truth", 1);
		Close("No. I am only here for a test.");

		Assert.False(speaker.testComplete);
		Assert.True(RunUntil(() => speaker.stuffToEnable[2].activeInHierarchy, 1f));
		Assert.Equal(7, UserData.level2MeritPoints);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ALineInPartsIsTypedPartAfterPart()
	{
		StartLevel();
		bool ended = false;
		// As the player's waking up opens it.
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("After the Fall"), Samus.instance, () => ended = true);

		Assert.True(RunUntil(() => Shows("Impact detected"), 1f));
		Assert.True(RunUntil(() => Host.guiText.Contains("The pilot does not answer. I have to find out where I am."), 3f));
		Assert.False(ended);
		Close("The pilot does not answer.");
		Assert.True(ended);
		Assert.Empty(Host.exceptions);
	}

	// A scene that ends a conversation at once closes it and calls back once, wherever it stands:
	// a line with its next part queued, a line typed with its menu still to come, and the menu.
	[Fact]
	public void ExitImmediatelyClosesTheConversationWhereverItStands()
	{
		StartLevel();
		Dictionary<string, Delegates.BoolDelegate> conditions = new Dictionary<string, Delegates.BoolDelegate>();
		conditions["CanLie"] = () => false;
		string[][] stands = { new[] { "After the Fall", "Impact detected" }, new[] { "Leave Civic", "Where are you going, unit?" }, new[] { "Leave Civic", ">Tell the truth" } };
		foreach (string[] stand in stands)
		{
			int ended = 0;
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName(stand[0], conditions), Samus.instance, () => ended++);
			Assert.True(RunUntil(() => Host.guiText.Contains(stand[1]), 5f), stand[1]);
			DialogueSystem.main.ExitImmediately();
			Host.Run(0.5f);

			Assert.False(DialogueSystem.main.enabled, stand[1]);
			Assert.False(Samus.instance.transferToNIS);
			Assert.Equal(1, ended);
		}
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AHashInALineShowsTheMeritPoints()
	{
		StartLevel();
		UserData.level2MeritPoints = 2;
		PlaygroundTestSpeaker speaker = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("PlaygroundTestSpeaker");
			go.transform.position = new Vector3(1f, 0f, 0f);
			speaker = go.AddComponent<PlaygroundTestSpeaker>();
			speaker.conversationName = "Playground 1_1";
		});
		Host.Frame();

		speaker.SendMessage("Talk");
		Close("Finish the domestic tests first. You have 2 merit points.");

		Assert.False(DialogueSystem.main.enabled);
		Assert.NotEqual(Samus.State.NIS, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheLabComputerShowsTheLabNote()
	{
		StartLevel();
		LabComputer computer = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("LabComputer");
			go.transform.position = new Vector3(1.5f, 0f, 0f);
			computer = go.AddComponent<LabComputer>();
		});
		Host.Frame();

		computer.SendMessage("Used");
		Assert.True(RunUntil(() => Shows(Strings.labChemicalsNote), 5f));
		Pick(Strings.back);

		Assert.False(DialogueSystem.main.enabled);
		Assert.NotEqual(Samus.State.NIS, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TimeRunsAgainAfterTheAquariumSlugLog()
	{
		StartLevel();
		AquariumSlugLog log = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("AquariumSlugLog");
			go.transform.position = new Vector3(1f, 0f, 0f);
			log = go.AddComponent<AquariumSlugLog>();
			log.conversationName = "Log_Slug";
			log.wwiseEventName = "E2_ActivateComputerLog";
		});
		Host.Frame();

		log.SendMessage("Used");
		Assert.True(RunUntil(() => Shows(">" + Strings.quit), 5f));
		Assert.Equal(0f, Time.timeScale);
		Pick(Strings.quit, 1);

		Assert.True(AquariumSlugLog.hasRead);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotEqual(Samus.State.NIS, Samus.state);
		Assert.Empty(Host.exceptions);
	}
}
