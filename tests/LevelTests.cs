/*
 * Tests of level content that build each object inside Host.Build on a level from StartLevel, then
 * drive it by sending the messages the game would send (BlasterHit through Shoot,
 * AttemptUseWithObject through Use and UseCarried, OnTriggerEnter, Used, Talk, WiFi) and stepping
 * time with Host.Run, Host.Frame or the failing RunUntil. Assertions read the game's shared
 * statics (Samus.state, Inventory, DialogueSystem.main, SaveManager, Time.timeScale) along with
 * the built objects, and each test ends by checking that Host.exceptions is empty. Save-and-load
 * tests register a rebuild with InLevel before loading, so the reloaded level holds fresh copies
 * of the same objects, and the test then reaches them through statics or new references.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Robots;

/// <summary>
/// Level content: the network hack, the enemies, the slug queen,
/// the motion sensor, and level scripts, each built as a scene holds it in a level that
/// Scenes.BuildLevel fills with the player and the interface. The stand-in moves no bodies: a test
/// sends the trigger messages that touching colliders would, and hands a shot to the collider its
/// ray would meet.
/// </summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// A level of a new game, with the keyboard chosen as the main menu would have, and the music
	/// the level's opening sets before any save.
	/// </summary>
	static Samus StartLevel(string level = "Level2")
	{
		// The base LoadLevel loads the level, runs one frame and chooses the keyboard, so
		// Samus.instance below belongs to this level.
		LoadLevel(level);
		// Only Level2 gets a music state here; the soldier spawner test later expects this state
		// to have become "Combat".
		if (level == "Level2") AudioWrapper.SetMusicState("E2_Music", "Opening");
		return Samus.instance;
	}

	/// <summary>
	/// A damage of 1 is the default; the soldier tests pass 0.2 to wound without killing, and the
	/// kill-room test passes 2.
	/// </summary>
	static void Shoot(Component target, float damage = 1f)
	{
		// The payload is damage, then the target's own x and y as the hit point:
		// Shoot(robots[0].hitColliderBody, 0.2f) sends { 0.2, x, y }, and the test then expects
		// that robot's energy at 0.8.
		target.SendMessage("BlasterHit", new float[] { damage, target.transform.position.x, target.transform.position.y });
	}

	/// <summary>
	/// Reads every line of the open conversation with the dialogue key and takes the first choice,
	/// until it closes.
	/// </summary>
	static void FinishDialogue()
	{
		// At most 100 presses at 0.6 s each, 60 s of game time; a conversation still open after
		// that fails the assertion below instead of looping forever.
		for (int i = 0; i < 100 && DialogueSystem.main.enabled; i++)
		{
			Host.Press(KeyCode.Space);
			Host.Run(0.6f);
		}
		Assert.False(DialogueSystem.main.enabled);
	}

	/// <summary>
	/// Steps frames until the condition holds, for at most the given seconds, failing past them.
	/// </summary>
	static new void RunUntil(System.Func<bool> condition, float seconds)
	{
		// The condition is checked before each frame, so a condition already true costs no frame.
		// Unlike the base RunUntil, which returns false, this one fails the test: with frameTime
		// 0.02 and 8 s it allows 400 frames.
		for (float t = 0f; !condition(); t += Host.frameTime)
		{
			// The check comes before Host.Frame, so the frame that would pass the limit is never
			// run.
			Assert.True(t < seconds, "timed out");
			Host.Frame();
		}
	}

	/// <summary>
	/// Gives the player a fresh item and uses it at once, for tests that skip picking it up.
	/// </summary>
	static void Use(string uid, Component target)
	{
		// The uid fills all three string fields of the item, matching the Item(name, description,
		// uid, null) order seen in the inventory tests.
		Item item = new Item(uid, uid, uid, null);
		// The item is added before it is selected, so a target that takes it can remove it from
		// the list again.
		Inventory.inventory.Add(item);
		Inventory.selectedItem = item;
		// SendMessage calls AttemptUseWithObject on every component of the target's GameObject
		// that has it.
		target.SendMessage("AttemptUseWithObject");
	}

	/// <summary>
	/// Returns the DataPoint so tests can compare its text against a Strings entry after a script
	/// has rewritten it, as the power box, mainframe and security panel tests do.
	/// </summary>
	static DataPoint Point(string name, Transform parent, string text)
	{
		GameObject go = Obj(name, parent);
		// The MeshRenderer goes on before the DataPoint, in the same order FocusedDataPoint uses
		// in the interface tests.
		go.AddComponent<MeshRenderer>();
		DataPoint dp = go.AddComponent<DataPoint>();
		dp.text = text;
		return dp;
	}

	/// <summary>
	/// Moves the open menu's cursor down so many rows and picks that row.
	/// </summary>
	static void Choose(int rowsDown)
	{
		// Each row costs a key press and 0.1 s: Choose(4) presses S four times, waits 0.4 s, then
		// 0.5 s more, and picks with Space; Choose(0) picks the row already under the cursor.
		for (int i = 0; i < rowsDown; i++)
		{
			Host.Press(KeyCode.S);
			Host.Run(0.1f);
		}
		// The half second passes before the pick, after the last cursor move.
		Host.Run(0.5f);
		Host.Press(KeyCode.Space);
		Host.Run(0.6f);
	}

	/// <summary>
	/// Steps the open conversation on to its menu.
	/// </summary>
	static void Next()
	{
		// Two presses, 0.3 s then 0.6 s apart; the scavenger's log test calls this before every
		// Choose.
		Host.Press(KeyCode.Space);
		Host.Run(0.3f);
		Host.Press(KeyCode.Space);
		Host.Run(0.6f);
	}

	/// <summary>
	/// Unlike Use, this selects an item the inventory already holds; List.Find returns null when no
	/// item has the uid, and selectedItem is then null.
	/// </summary>
	static void UseCarried(string uid, Component target)
	{
		Inventory.selectedItem = Inventory.inventory.Find(item => item.uid == uid);
		target.SendMessage("AttemptUseWithObject");
	}

	// ---- The slug queen ----

	static readonly Color purple = new Color(0.2588f, 0.0705f, 0.4274f);

	/// <summary>
	/// The slug queen with her nine eggs and the feeder that sends slugs into her mouth.
	/// </summary>
	static SlugQueen Queen()
	{
		// Host.Build runs the callback before it returns, since the queen assigned inside it is
		// returned at once and used by the caller.
		SlugQueen queen = null;
		Host.Build(() =>
		{
			GameObject root = Obj("SlugQueen", null, 10f);
			queen = root.AddComponent<SlugQueen>();
			// ren is the renderer whose material "_Tint" the tests compare with purple and
			// Color.black.
			queen.ren = root.AddComponent<MeshRenderer>();
			// These clip names are the ones the tests ask IsPlaying about: "Idle" after a white
			// slug, and "EggDestroy" after a shot at a broken egg.
			queen.queenAnim = Anim(root, "Idle", "Eat", "EggDestroy", "EggDestroyAll");
			queen.camPoint = Obj("CamPoint", root.transform).transform;
			queen.explodeCamPoint = Obj("ExplodeCamPoint", root.transform).transform;
			queen.playerSpawnPoint = Obj("PlayerSpawnPoint", null, 4f).transform;
			queen.playerWalkPoint = Obj("PlayerWalkPoint", null, 6f).transform;
			// The egg blocker is the one object to destroy and the hidden ForagingSlugs the one to
			// show; the egg test checks stuffToActivate[0] comes on after the ninth egg.
			queen.stuffToDestroy = new GameObject[] { Obj("EggBlocker") };
			queen.stuffToActivate = new GameObject[] { Hidden("ForagingSlugs") };
			// An empty forage array, so the queen has no foraging objects to drive.
			queen.forageObjects = new SlugForaging[0];
			queen.fhSlug = Obj("WholeQueen", root.transform);
			queen.dmgSlug = Hidden("DamagedQueen", root.transform);
			Anim(queen.dmgSlug, "Drip");
			queen.drips = Hidden("Drips", root.transform);
			queen.slugBloodSplatters = Hidden("BloodSplatters", root.transform);
			queen.blocker = Obj("Blocker");
			// The player's listener comes from the level's main camera, which LoadLevel has built;
			// the mushroom test expects it to be enabled again once its scene ends.
			queen.playerListener = Camera.main.gameObject.GetComponent<AudioListener>();
			queen.queenListener = Obj("QueenListener", root.transform).AddComponent<AudioListener>();
			// The queen's listener starts off; the purple reactant test expects it on while the
			// mushroom's scene plays.
			queen.queenListener.enabled = false;
			queen.eggs = new SlugEgg[9];
			for (int i = 0; i < 9; i++)
			{
				// The third argument runs from -4 for Egg0 to 4 for Egg8, one egg per step.
				SlugEgg egg = Obj("Egg" + i, root.transform, i - 4f).AddComponent<SlugEgg>();
				egg.gameObject.AddComponent<BoxCollider>();
				// Each egg starts whole with its damaged child hidden; the tests check that a hit
				// swaps the two.
				egg.wholeEgg = Obj("Whole", egg.transform);
				egg.damagedEgg = Hidden("Damaged", egg.transform);
				queen.eggs[i] = egg;
			}

			// The feeder sits under the queen's root; the tests reach it through
			// QueenSlugFeeder.instance, not through this local.
			QueenSlugFeeder feeder = Obj("QueenSlugFeeder", root.transform).AddComponent<QueenSlugFeeder>();
			// The slug that crawls into the mouth starts hidden, from FeederStart towards
			// QueenMouth.
			feeder.slug = Hidden("FeederSlug", feeder.transform).transform;
			feeder.anim = Anim(feeder.slug.gameObject, "Crawl");
			feeder.ren = feeder.slug.gameObject.AddComponent<SkinnedMeshRenderer>();
			feeder.startPoint = Obj("FeederStart", feeder.transform, 3f).transform;
			feeder.mouthPoint = Obj("QueenMouth", feeder.transform).transform;
		});
		return queen;
	}

	[Fact]
	public void ShootingAllNineEggsWakesTheQueenToForageAndSaves()
	{
		StartLevel();
		SlugQueen queen = Queen();
		Host.Frame();

		// Eggs 0 to 7, eight distinct hits, one short of the nine that wake her.
		for (int i = 0; i < 8; i++) Shoot(queen.eggs[i]);
		// A destroyed egg takes no more hits, so it is not counted again.
		Shoot(queen.eggs[0]);
		// Half a second lets egg 0 show its damaged model.
		Host.Run(0.5f);
		Assert.True(queen.eggs[0].damagedEgg.activeInHierarchy && !queen.eggs[0].wholeEgg.activeInHierarchy);
		// Nine hits have landed, but only eight distinct eggs, so she is not foraging yet.
		Assert.False(SlugQueen.foraging);
		// A posted sound event shows up as a component of that name on the object, as the console
		// test checks for its typing sound.
		Assert.NotNull(queen.eggs[0].gameObject.GetComponent("E2_5_EggDestroyed"));

		// The ninth distinct egg: foraging turns on within the same call, before any frame runs.
		Shoot(queen.eggs[8]);
		Assert.True(SlugQueen.foraging);
		Assert.True(queen.stuffToActivate[0].activeInHierarchy);
		Assert.NotNull(queen.gameObject.GetComponent("E2_5_SlugQueenEggDestroyed"));
		// Five seconds of her waking scene, after which a conversation holds the player in the NIS
		// state.
		Host.Run(5f);
		Assert.True(DialogueSystem.main.enabled);
		Assert.Equal(Samus.State.NIS, Samus.state);

		FinishDialogue();
		Host.Frame();
		Assert.Equal(Samus.State.Idle, Samus.state);
		// Finishing the conversation saves the game, with "Level2" as the level.
		Assert.Equal("Level2", SaveManager.GetString("Level", ""));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AfterALoadTheQueenWakesWithHerEggsBrokenAndHerTint()
	{
		StartLevel();
		SlugQueen queen = Queen();
		Host.Frame();
		// All nine eggs, so she forages and talks before the feeding.
		foreach (SlugEgg egg in queen.eggs) Shoot(egg);
		RunUntil(() => DialogueSystem.main.enabled, 6f);
		FinishDialogue();
		// A purple slug is fed after the talk, so the save below holds her purple state and tint.
		QueenSlugFeeder.instance.Feed("Purple");
		Host.Run(6f);
		// Saved here, the load restores the broken eggs, the foraging flag and the purple state.
		SaveManager.Save();

		// The loading screen, then the level as saved.
		InLevel(name => Queen());
		// The rebuild registered with InLevel runs as the level loads, so the scene after the load
		// has a new queen.
		SaveManager.Load();
		// The old queen reference is kept to tell the new instance apart; up to 5 s for the
		// loading screen and the level.
		RunUntil(() => SlugQueen.instance != null && SlugQueen.instance != queen, 5f);
		Host.Frame();
		SlugQueen reloaded = SlugQueen.instance;
		// None of the reloaded eggs was shot; the save alone breaks them.
		Assert.All(reloaded.eggs, egg => Assert.True(egg.damagedEgg.activeInHierarchy && !egg.wholeEgg.activeInHierarchy));
		Assert.True(SlugQueen.foraging);
		Assert.Equal(SlugQueen.State.Purple, reloaded.state);
		// The tint matches the purple field exactly, the colour her feeding set before the save.
		Assert.Equal(purple, reloaded.ren.material.GetColor("_Tint"));
		// A broken egg stays broken: shooting it tells the queen nothing.
		Shoot(reloaded.eggs[0]);
		// No EggDestroy clip: the loaded broken egg ignores the hit.
		Assert.False(reloaded.queenAnim.IsPlaying("EggDestroy"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void PurpleReactantOnTheMushroomSendsAPurpleSlugThatTintsTheQueen()
	{
		Samus samus = StartLevel();
		SlugQueen queen = Queen();
		BottomFeedMushroom mushroom = null;
		Host.Build(() =>
		{
			// The reactant's uid must match matchingUID, which is the uid Use gives the new item.
			mushroom = Obj("BottomFeedMushroom", null, 3f).AddComponent<BottomFeedMushroom>();
			mushroom.matchingUID = "ReactantPurple";
			mushroom.ren = mushroom.gameObject.AddComponent<MeshRenderer>();
			// The mushroom gets the queen's camera point and both listeners, so its scene can look
			// at her and switch hearing to her listener.
			mushroom.camPointQueen = queen.camPoint;
			mushroom.playerListener = queen.playerListener;
			mushroom.queenListener = queen.queenListener;
		});
		Host.Frame();

		Use("ReactantPurple", mushroom);
		// After 15 s the mushroom has turned purple and the queen's listener is on; the slug has
		// not yet reached her.
		Host.Run(15f);
		Assert.Equal(BottomFeedMushroom.State.Purple, mushroom.state);
		Assert.True(queen.queenListener.enabled);
		Host.Run(5f);
		// Five seconds more and the slug has tinted her.
		Assert.Equal(SlugQueen.State.Purple, queen.state);
		Assert.Equal(purple, queen.ren.material.GetColor("_Tint"));
		Host.Run(10f);
		// Another 10 s and control is back, with the player's listener on again.
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.False(samus.transferToNIS);
		Assert.True(queen.playerListener.enabled);
		// The used-item key is "HasUsed" followed by the uid, as with "HasUsedSuperconductor" and
		// "HasUsedMainboard" later.
		Assert.True(SaveManager.LoadHasUsedItem("HasUsedReactantPurple"));
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AWhiteSlugOnlyFeedsTheQueenAndASecondColouredOneBurstsHer()
	{
		Samus samus = StartLevel();
		SlugQueen queen = Queen();
		Host.Frame();

		// A white slug is eaten with no change: state Normal, tint black, back to Idle.
		QueenSlugFeeder.instance.Feed("White");
		Host.Run(5f);
		Assert.Equal(SlugQueen.State.Normal, queen.state);
		Assert.Equal(Color.black, queen.ren.material.GetColor("_Tint"));
		Assert.True(queen.queenAnim.IsPlaying("Idle"));

		// The first coloured slug changes her state to Yellow but does not kill her.
		QueenSlugFeeder.instance.Feed("Yellow");
		Host.Run(6f);
		Assert.Equal(SlugQueen.State.Yellow, queen.state);
		Assert.False(queen.dead);

		// A second coloured slug, of another colour, bursts her within 8 s.
		QueenSlugFeeder.instance.Feed("Purple");
		Host.Run(8f);
		Assert.True(queen.dead);
		// Destroyed Unity objects compare equal to null, so this checks both were destroyed.
		Assert.True(queen.blocker == null && queen.fhSlug == null);
		Assert.True(queen.dmgSlug.activeInHierarchy && queen.drips.activeInHierarchy);
		Assert.Equal(Samus.State.Idle, Samus.state);
		// A precision of 0 compares whole numbers only: the player ends at the walk point's x
		// after rounding.
		Assert.Equal(queen.playerWalkPoint.position.x, samus.transform.position.x, 0);
		// Her death is saved under "SaveListArg0" as "Dead".
		Assert.Equal("Dead", SaveManager.GetString("SaveListArg0", ""));
		Assert.Empty(Host.exceptions);
	}

	// The rat with the weapon stuck on it.
	[Fact]
	public void BloodAtTheNestDrawsTheRatOutAndNetworkingItFreesTheWeapon()
	{
		// Level1, with the rat, its nest and the weapon stuck on it.
		StartLevel("Level1");
		Rat rat = null;
		RatsNest nest = null;
		BlasterPickup blaster = null;
		Host.Build(() =>
		{
			GameObject ratObject = Obj("Rat", null, 6f);
			blaster = RatWithBlaster(ratObject, Obj("BlasterPickup", ratObject.transform));
			rat = blaster.rat;
			// The rat's prefab holds no "Eat" clip, so one is added for the eating the test
			// checks.
			rat.anim.AddClip(Host.Clip(1f, true), "Eat");
			// The pan starts hidden under HiddenPans at x 4; the rat's food point is the same
			// transform, so the test expects the rat to end at x 4.
			GameObject pan = Hidden("Pan", Obj("HiddenPans").transform);
			pan.transform.position = new Vector3(4f, 0f, 0f);
			rat.foodPoint = pan.transform;
			nest = Obj("RatsNest", null, 3f).AddComponent<RatsNest>();
			nest.pan = pan;
			nest.rat = rat;
			// The weapon's data point gets manualOverRide set, so that point is not handled the
			// usual way.
			blaster.dataPoint = Point("BlasterDP", blaster.transform, "A weapon stuck on a rat.");
			blaster.dataPoint.manualOverRide = true;
			// The effects start hidden with their three children under them, so only the parent's
			// state keeps them out of sight.
			GameObject effects = Hidden("Effects", blaster.transform);
			blaster.particle = Obj("Particle", effects.transform);
			blaster.blood = Obj("Blood", effects.transform);
			blaster.bloodMist = Obj("BloodMist", effects.transform);
		});

		// Blood on the nest: within 8 s the rat has food and a conversation opens.
		Use("BloodPan", nest);
		RunUntil(() => DialogueSystem.main.enabled, 8f);
		Assert.True(rat.hasFood);
		FinishDialogue();
		Host.Run(2f);
		// After the conversation and 2 s the rat stands at the pan's x of 4, to three decimals,
		// eating.
		Assert.Equal(4f, rat.transform.position.x, 3);
		Assert.True(rat.anim.IsPlaying("Eat"));
		Assert.NotNull(rat.gameObject.GetComponent("Area1_RatBeginEating"));

		// WiFi is the network message, the same one the lab mainframe hack sends; the rat starts
		// dying at once.
		blaster.SendMessage("WiFi");
		Assert.True(rat.anim.IsPlaying("Die"));
		Assert.NotNull(rat.gameObject.GetComponent("Area1_RatExplode"));
		Host.Run(2.5f);
		// After 2.5 s the rat script and its renderer are off, and the weapon has no parent.
		Assert.False(rat.enabled || blaster.ratRenderer.enabled);
		Assert.Null(blaster.transform.parent);
		Assert.Equal(Samus.State.Idle, Samus.state);

		// Used picks the freed weapon up; the player can shoot within 8 s and its model on the
		// floor is hidden.
		blaster.SendMessage("Used");
		RunUntil(() => UserData.canShoot, 8f);
		Assert.False(blaster.gunRenderer.enabled);
		Assert.Empty(Host.exceptions);
	}

	// ---- Soldier robots and spawners ----

	[Fact]
	public void ASpawnedSoldierShotAtAlertsItsSquadAndTheyFireBack()
	{
		StartLevel();
		GenericSpawner spawner = null;
		Host.Build(() =>
		{
			GameObject prefabs = Hidden("Prefabs");
			spawner = Obj("CombatTrigger").AddComponent<GenericSpawner>();
			// Robot returns the component; the spawner is given the object above it, so the whole
			// robot is copied.
			GameObject robot = Robot<EnemyBipedAI>("SoldierRobot", prefabs.transform, 0f).transform.parent.gameObject;
			// The same prefab twice spawns two robots, one per spawn point and spawn message.
			spawner.objs = new GameObject[] { robot, robot };
			// Facing left, their backs to the player: they see no one until shot at.
			spawner.spawnPoints = new Transform[] { Obj("SpawnPoint1", null, -6f).transform, Obj("SpawnPoint2", null, -8f).transform };
			spawner.spawnMessages = new string[] { "Init_IdleLeft", "Init_IdleLeft" };
			spawner.stuffToEnable = new GameObject[0];
			// Linked friends: a shot at one robot turns both aggressive, as asserted below.
			spawner.linkFriends = true;
			spawner.addAllToAudioWrapper = true;
			// The spawner parents the spawned robots to its own object.
			spawner.parent = spawner.gameObject;
		});

		// TriggerEntered spawns both; after 1.5 s they exist and the spawner has destroyed itself.
		spawner.SendMessage("TriggerEntered");
		Host.Run(1.5f);
		EnemyBipedAI[] robots = Object.FindObjectsOfType<EnemyBipedAI>();
		Assert.Equal(2, robots.Length);
		Assert.True(spawner == null);
		Assert.All(robots, r => Assert.Equal(EnemyBipedAI.EnemyBipedAIState.Idle, r.state));

		// The player's shot meets the first robot's body.
		Shoot(robots[0].hitColliderBody, 0.2f);
		// Full energy of 1 minus 0.2 leaves 0.8, compared to three decimals.
		Assert.Equal(0.8f, robots[0].energy, 3);
		// Only robots[0] was hit; the link turns both aggressive.
		Assert.All(robots, r => Assert.True(r.aggro));
		// Put on the music's aggro list by the spawner, they still turn the music to combat.
		Assert.Equal("Combat", AudioWrapper.E2_Music);
		// One second later each robot has fired more than one shot and the first one's muzzle
		// flash has a particle system.
		Host.Run(1f);
		Assert.All(robots, r => Assert.NotNull(r.gameObject.GetComponent("ArmyRobot_FireGun")));
		Assert.All(robots, r => Assert.True(r.thisShot > 1));
		Assert.NotNull(robots[0].flashPoint.gameObject.GetComponentInChildren<ParticleSystem>());
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ATriggerStartsTheMaintenanceBotsWhichPatrolScanAndAreReplacedWhenShot()
	{
		StartLevel();
		MaintenenceBotSpawner spawner = null;
		AnimationTrigger trigger = null;
		Host.Build(() =>
		{
			GameObject prefabs = Hidden("Prefabs");
			// The prefab lives under the hidden Prefabs object, so only the spawner's copies run
			// in the scene.
			MaintenenceBot bot = Obj("MaintenenceBot", prefabs.transform).AddComponent<MaintenenceBot>();
			bot.anim = Anim(bot.gameObject, "Move", "Scan");
			bot.explosion = Obj("Explosion", prefabs.transform);
			bot.explosion.AddComponent<ParticleSystem>();
			spawner = Obj("MaintenenceBotSpawner").AddComponent<MaintenenceBotSpawner>();
			spawner.botPrefab = bot.gameObject;
			spawner.spawnPoint = Obj("BotSpawnPoint", null, 5f).transform;
			// The bot heads first for BotTarget1; the test expects it at x 6 after 1.5 s, then
			// scanning, then moving back below 6.
			spawner.targets = new Transform[] { Obj("BotTarget1", null, 6f).transform, Obj("BotTarget2", null, 3f).transform };
			trigger = Obj("BotTrigger").AddComponent<AnimationTrigger>();
			trigger.targets = new Animation[0];
			trigger.goTargets = new GameObject[] { spawner.gameObject };
			// Entering the trigger sends "Spawn" to each object in goTargets, here the spawner.
			trigger.enterGOString = "Spawn";
			trigger.stuffToEnableOnTrigger = new GameObject[0];
		});

		// The player's controller is the collider that sets the trigger off.
		trigger.SendMessage("OnTriggerEnter", Samus.instance.controller);
		Host.Frame();
		MaintenenceBot spawned = spawner.gameObject.GetComponentInChildren<MaintenenceBot>();
		// The spawned bot is a child of the spawner, which is how the test finds it.
		Assert.Equal(spawner.transform, spawned.transform.parent);
		Assert.NotNull(spawned.gameObject.GetComponent("MBot_Idle"));
		// Trigger it again: one bot at a time.
		trigger.SendMessage("OnTriggerExit", Samus.instance.controller);
		trigger.SendMessage("OnTriggerEnter", Samus.instance.controller);
		// A second entry leaves still one bot under the spawner.
		Assert.Single(spawner.GetComponentsInChildren<MaintenenceBot>());

		Host.Run(1.5f);
		Assert.Equal(6f, spawned.transform.position.x, 3);
		// Scanning posts MBot_StartScan on arrival and MBot_StopScan 3 s later.
		Assert.NotNull(spawned.gameObject.GetComponent("MBot_StartScan"));
		Assert.Null(spawned.gameObject.GetComponent("MBot_StopScan"));
		Host.Run(3f);
		Assert.NotNull(spawned.gameObject.GetComponent("MBot_StopScan"));
		Assert.True(spawned.transform.position.x < 6f);

		// A shot destroys the bot in the next frame and leaves an explosion.
		Shoot(spawned);
		Host.Frame();
		Assert.True(spawned == null);
		Assert.NotNull(Object.FindObjectsOfType<Mbot_Explode>()[0]);
		Host.Run(1.5f);
		// For 1.5 s the spawner has no bot; after 1 s more a replacement exists.
		Assert.Null(spawner.gameObject.GetComponentInChildren<MaintenenceBot>());
		Host.Run(1f);
		MaintenenceBot replacement = spawner.gameObject.GetComponentInChildren<MaintenenceBot>();
		// The replacement sits between 5 and 5.6, near the spawn point given 5, moved at most 0.6.
		Assert.InRange(replacement.transform.position.x, 5f, 5.6f);
		Assert.Empty(Host.exceptions);
	}

	// ---- Network hacking ----

	[Fact]
	public void HackingTheLabMainframeMeansKillingItsCyberBotsThenJackingOut()
	{
		Samus samus = StartLevel();
		LabMainframeHackable mainframe = null;
		EnemyBipedAI[] bots = new EnemyBipedAI[3];
		Host.Build(() =>
		{
			mainframe = Obj("LabMainframe", null, 4f).AddComponent<LabMainframeHackable>();
			mainframe.walkToHackPoint = Obj("HackPoint", mainframe.transform, -1f).transform;
			// The cyberspace objects start hidden; the hack shows them, and jacking out hides them
			// again.
			mainframe.myGameObjects = Hidden("CyberSpace");
			for (int i = 0; i < 3; i++)
			{
				// Three bots inside cyberspace, each tied back to the mainframe by its computer
				// and line.
				bots[i] = Robot<EnemyBipedAI>("CyberBot", mainframe.myGameObjects.transform, 6f + i);
				bots[i].myCyberComputer = mainframe.transform;
				bots[i].myCyberLine = bots[i].gameObject.AddComponent<LineRenderer>();
				bots[i].messageToSendSelf = "Init_IdleLeft";
			}
		});

		// WiFi starts the hack: after 8 s the player is in cyberspace, idle, at x 2.8.
		mainframe.SendMessage("WiFi");
		Host.Run(8f);
		Assert.True(Ascii.inCyberSpace);
		Assert.True(mainframe.myGameObjects.activeInHierarchy);
		Assert.Equal(Samus.State.Idle, Samus.state);
		float hackX = samus.transform.position.x;
		// A precision of 1 compares to one decimal.
		Assert.Equal(2.8f, hackX, 1);

		// The hack is done when the last of its three cyber bots is killed.
		Shoot(bots[0].hitColliderBody);
		// A head hit counts as a kill too; with two of three bots dead the hack is not done.
		Shoot(bots[1].hitColliderHead);
		Host.Run(0.5f);
		Assert.False(mainframe.hasHacked);
		Shoot(bots[2].hitColliderBody);
		Host.Run(0.5f);
		// Both the mainframe's own flag and the static Mainframe.hacked are set; the static is the
		// one GameTest resets for each test.
		Assert.True(mainframe.hasHacked && Mainframe.hacked);
		Assert.All(bots, b => Assert.True(b == null));

		// The player has moved on in cyberspace; jacking out puts it back where the hack began.
		samus.transform.position = new Vector3(hackX + 3f, 0f, 0f);
		// Backspace jacks out; 6 s later the player is back at hackX, out of cyberspace and idle.
		Host.Press(KeyCode.Backspace);
		Host.Run(6f);
		Assert.False(Ascii.inCyberSpace);
		Assert.False(mainframe.myGameObjects.activeInHierarchy);
		Assert.Equal(hackX, samus.transform.position.x, 3);
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.False(samus.transferToNIS);
		Assert.Empty(Host.exceptions);
	}

	// ---- The domestic droid and the kill-room boss ----

	static readonly string[] droidClips =
	{
		"StalkFall", "StalkFallLandL", "StalkFallLandToIdle", "StalkFallToPounce", "Pounce", "PounceHit", "ChangeToPounce",
		"Change", "PounceToPounce", "PounceToChange", "PounceToStalk", "StalkAnticipation", "StalkWalk", "StalkHit",
		"SplatToPounce", "EscapeAnticipation", "EscapeAnticipationPainless", "Escape", "EscapeExit", "CrawlOnCeling",
		"CrawlOnCelingAim", "ChestDeath", "HeadDeath", "SteelLifeSupport",
	};

	/// <summary>
	/// A domestic droid as its prefab holds it: a soldier robot's body with the tackle and pounce
	/// colliders, and the point it escapes to.
	/// </summary>
	static EnemyDomesticDroid Droid(Transform parent, float x, Transform escapeTarget)
	{
		// The droid is built on the soldier body from Robot, with the droid's clips added below.
		EnemyDomesticDroid droid = Robot<EnemyDomesticDroid>("DomesticDroid", parent, x);
		// All 24 clip names get the same Host.Clip(1f, false) clip, so any state the droid enters
		// has a clip to play.
		foreach (string clip in droidClips)
			droid.anim.AddClip(Host.Clip(1f, false), clip);
		// The pounce and both tackle colliders are separate children, each a box collider with a
		// DomesticTackleCollider.
		droid.pounceCollider = TackleCollider("PounceCollider", droid.transform);
		droid.leftTackleCollider = TackleCollider("LeftTackleCollider", droid.transform);
		droid.rightTackleCollider = TackleCollider("RightTackleCollider", droid.transform);
		droid.hitSparks = Hidden("HitSparks", droid.transform);
		droid.escapeTarget = escapeTarget;
		return droid;
	}

	/// <summary>
	/// The box collider is added first, then the script that receives the trigger messages.
	/// </summary>
	static DomesticTackleCollider TackleCollider(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<DomesticTackleCollider>();
	}

	/// <summary>
	/// A generator starts with its collider off; the test expects it on only while the droid
	/// recharges, and then hittable by Shoot.
	/// </summary>
	static KillRoomGenerator Generator(string name, EndBossNIS boss, float x)
	{
		KillRoomGenerator generator = Obj(name, null, x).AddComponent<KillRoomGenerator>();
		generator.gameObject.AddComponent<BoxCollider>().enabled = false;
		generator.rend = generator.gameObject.AddComponent<MeshRenderer>();
		// The cords' material "_Modulator" is what the test reads: 0.5 while the generator is
		// live, 0.3 once it has been destroyed.
		generator.cords = Obj("Cords", generator.transform).AddComponent<MeshRenderer>();
		// The destroy particle starts hidden under the generator.
		generator.destroyParticle = Hidden("DestroyParticle", generator.transform);
		generator.mainScript = boss;
		return generator;
	}

	[Fact]
	public void TheKillRoomDroidPouncesAndEachBeatingSendsItToRechargeUntilAGeneratorIsShot()
	{
		Samus samus = StartLevel();
		EndBossNIS boss = null;
		EnemyDomesticDroid droid = null;
		Host.Build(() =>
		{
			boss = Obj("EndBossNIS").AddComponent<EndBossNIS>();
			Transform escape = Obj("EscapePoint", null, 12f, 5f).transform;
			boss.escapePoint = escape;
			droid = Droid(null, 6f, escape);
			// The first droid's root object moves under the hidden boss.droid, so it shows only
			// when the boss shows that object.
			boss.droid = Hidden("Droid");
			droid.transform.parent.parent = boss.droid.transform;
			// The prefab copy lives under hidden Prefabs; replacement droids come from it at the
			// spawn points.
			boss.droidPrefab = Droid(Hidden("Prefabs").transform, 0f, escape).transform.parent.gameObject;
			// After a generator is destroyed the next droid appears at the first spawn point, x 5
			// to one decimal.
			boss.spawnPoints = new Transform[] { Obj("SpawnPoint1", null, 5f).transform, Obj("SpawnPoint2", null, -20f).transform };
			boss.ladder = Obj("Ladder");
			boss.wireSpool = Obj("WireSpool").AddComponent<WireSpool>();
			boss.dataPoints = Hidden("DataPoints");
			// A material made from a null shader gives the boss something to dim.
			boss.mainMatsToDim = new Material[] { new Material((Shader)null) };
			boss.objectsToDim = new GameObject[] { Obj("Walls") };
			boss.objectsToDestroyOnEnd = new GameObject[0];
			boss.brightCordMat = new Material((Shader)null);
			boss.rightGenerator = Generator("RightGenerator", boss, 9f);
			boss.leftGenerator = Generator("LeftGenerator", boss, -3f);
			boss.engine = Obj("Engine").AddComponent<MeshRenderer>();
			boss.hangingLight = Obj("HangingLight").AddComponent<Rigidbody>();
			boss.rechargingDroid = Hidden("RechargingDroid");
			Anim(boss.rechargingDroid, "Recharge");
			boss.rechargingDroidRenderer = boss.rechargingDroid.AddComponent<SkinnedMeshRenderer>();
			boss.rechargeParticle1 = Obj("RechargeParticle1").AddComponent<ParticleSystem>();
			boss.rechargeParticle2 = Obj("RechargeParticle2").AddComponent<ParticleSystem>();
		});

		// TriggerEntered starts the fight: within 3 s the droid is out, the ladder hidden and a
		// conversation open.
		boss.SendMessage("TriggerEntered");
		Host.Run(3f);
		Assert.True(droid.gameObject.activeInHierarchy);
		Assert.False(boss.ladder.activeInHierarchy);
		Assert.True(DialogueSystem.main.enabled);
		FinishDialogue();
		// After the conversation the boss's name is on screen.
		Assert.Contains(Strings.BossName, Host.guiText);
		Assert.Equal(Samus.State.Idle, Samus.state);

		// The droid leaps at the player; its pounce collider meets the player's controller.
		RunUntil(() => droid.state == EnemyBipedAI.EnemyBipedAIState.Pouncing && droid.transform.position.x < samus.transform.position.x + 0.5f, 2f);
		// The pounce collider meeting the player's controller is what turns a pounce into a grab
		// and costs the player energy.
		droid.pounceCollider.SendMessage("OnTriggerEnter", samus.controller);
		Host.Frame();
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.PounceGrabbing, droid.state);
		Assert.NotNull(droid.gameObject.GetComponent("DomDroid_PounceHit"));
		Assert.True(samus.energy < 1f);

		// While it changes skin after the grab it can be hurt; a beating sends it off to recharge.
		droid.pounceCollider.SendMessage("OnTriggerExit", samus.controller);
		Host.Run(1.1f);
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.Changing, droid.state);
		// A hit of 2 leaves the droid's energy at 0.
		Shoot(droid.hitColliderBody, 2f);
		Assert.Equal(0f, droid.energy);
		// Beaten, the droid is destroyed and the recharging droid shows within 8 s.
		RunUntil(() => boss.rechargingDroid.activeInHierarchy, 8f);
		Assert.True(droid == null);
		// The generator's collider stays off for about 2 s after the recharge begins, then comes
		// on.
		Assert.False(boss.rightGenerator.collider.enabled);
		Host.Run(2.1f);
		Assert.True(boss.rightGenerator.collider.enabled);
		Assert.Equal(0.5f, boss.rightGenerator.cords.material.GetFloat("_Modulator"));

		// A generator shot during the recharge is destroyed, and its cords flash with it.
		Shoot(boss.rightGenerator);
		// generatorsDistroyed counts generators shot during the recharge; one shot makes it 1.
		Assert.Equal(1, boss.generatorsDistroyed);
		Host.Run(0.12f);
		// 0.12 s after the shot the cords read 0.3, the recharge stops and the left generator
		// stays off.
		Assert.Equal(0.3f, boss.rightGenerator.cords.material.GetFloat("_Modulator"));
		Assert.False(boss.rechargingDroid.activeInHierarchy);
		Assert.False(boss.leftGenerator.collider.enabled);
		Host.Run(2f);
		// spawnedDroidScript is the boss's reference to the droid spawned after the recharge; this
		// one cannot die.
		EnemyDomesticDroid next = boss.spawnedDroidScript;
		Assert.NotNull(next);
		Assert.Equal(5f, next.transform.position.x, 1);
		Assert.False(next.canDie);
		Assert.Empty(Host.exceptions);
	}

	// ---- The motion sensor and its turret, the virus boss ----

	// The power cell arms the sensor's turret; the sensor sees the player by a ray cast down its
	// beam, and raises its gate.
	[Fact]
	public void APowerCellArmsTheMotionSensorWhoseGateRisesWhenThePlayerWalksUnderItsBeam()
	{
		Samus samus = StartLevel("Level1");
		MotionSensor sensor = null;
		MotionSensorPower power = null;
		Host.Build(() =>
		{
			sensor = Obj("MotionSensor", null, 8f, 4f).AddComponent<MotionSensor>();
			sensor.gate = Obj("Gate", sensor.transform).transform;
			// The gate starts at local y 0.328; raised, the test expects 3.7439.
			sensor.gate.localPosition = new Vector3(0f, 0.328f, 0f);
			sensor.raycastPoint = Obj("RaycastPoint", sensor.transform).transform;
			sensor.gun = Obj("Gun", sensor.transform).transform;
			sensor.cone1 = Obj("Cone1", sensor.transform).AddComponent<MeshRenderer>();
			sensor.cone2 = Obj("Cone2", sensor.transform).AddComponent<MeshRenderer>();
			sensor.cone3 = Obj("Cone3", sensor.transform).AddComponent<MeshRenderer>();
			sensor.redLight = Obj("RedLight", sensor.transform).AddComponent<Light>();
			sensor.lightMat = new Material((Shader)null);
			sensor.particlePoint = Obj("ParticlePoint", sensor.transform).transform;
			sensor.particle = Hidden("Dust", sensor.transform);
			// motionSensorCover takes a clip from Host.Clip.
			sensor.motionSensorCover = Host.Clip(1f, false);
			power = Obj("MotionSensorPower", null, 3f).AddComponent<MotionSensorPower>();
			// The power cell's uid, which Use gives the new item.
			power.matchingUID = "PowerCell";
			power.motionSensor = sensor;
			// Three data points whose text the power cell rewrites: the box, the gun and the
			// sensor.
			power.thisDP = Point("PowerBoxDP", power.transform, "A power box with an empty slot.");
			power.gunDP = Point("GunDP", sensor.gun, "A gun with no power.");
			power.scanerDP = Point("ScannerDP", sensor.transform, "A motion sensor.");
		});
		Host.Frame();
		// Scanning starts on the first frame, before any power.
		Assert.NotNull(sensor.gameObject.GetComponent("Area1_MotionSensorScan"));

		// The power cell is consumed, the gun enabled within 8 s and all three texts changed.
		Use("PowerCell", power);
		RunUntil(() => sensor.gunEnabled, 8f);
		Assert.DoesNotContain(Inventory.inventory, item => item.uid == "PowerCell");
		Assert.Equal(Strings.systemIsNowPowered, power.thisDP.text);
		Assert.Equal(Strings.gunWithShootMeNow, power.gunDP.text);
		Assert.Equal(Strings.motionSensorLiveGun, power.scanerDP.text);
		FinishDialogue();
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.False(samus.transferToNIS);
		// No one has crossed its beam yet: the gate is down. The player walks under it and is seen.
		Assert.Equal(0.328f, sensor.gate.localPosition.y, 3);
		// Holding D walks the player right until the first cone turns off, by then past x 7.
		Host.Hold(KeyCode.D, true);
		RunUntil(() => !sensor.cone1.enabled, 5f);
		Assert.True(samus.transform.position.x > 7f);
		// Half a second more raises the gate to 3.7439, to three decimals.
		Host.Run(0.5f);
		Assert.Equal(3.7439f, sensor.gate.localPosition.y, 3);
		Assert.Empty(Host.exceptions);
	}

	// The virus boss's ground pound shakes the camera and drops debris from the ceiling.
	[Fact]
	public void TheVirusBossGroundPoundDropsSevenPiecesOfCeiling()
	{
		StartLevel();
		VirusBoss boss = null;
		BossCelingDebris ceiling = null;
		Host.Build(() =>
		{
			boss = Obj("VirusBoss", null, 10f).AddComponent<VirusBoss>();
			boss.checkVisibilityRenderer = boss.gameObject.AddComponent<SkinnedMeshRenderer>();
			boss.roarParticles = Obj("RoarParticles", boss.transform).AddComponent<ParticleSystem>();
			boss.roarHitTrigger = Obj("RoarHitTrigger", boss.transform);
			// These are the clips its states play, among them GroundShake for the pound and the
			// three roars.
			boss.anim = Anim(boss.gameObject, "Posturing", "GroundShake", "TailWip", "RoarTop", "RoarMiddle", "RoarBottom", "Idle");
			ceiling = Obj("CelingDebris").AddComponent<BossCelingDebris>();
			// Debris copies come from the hidden prefab; Unity names each copy "Debris(Clone)",
			// which the test counts.
			ceiling.debris = Obj("Debris", Hidden("Prefabs").transform);
			// Two ceiling points; each piece that falls starts at one of their x values.
			ceiling.spawnPoints = new Transform[] { Obj("DebrisPoint1", null, 2f, 8f).transform, Obj("DebrisPoint2", null, 6f, 8f).transform };
			boss.debrisScript = ceiling;
		});

		// Up to 30 s for the boss to reach its ground pound.
		RunUntil(() => boss.state == VirusBoss.State.GroundPounding, 30f);
		// 2.2 s later the boss is roaring and the debris has fallen.
		Host.Run(2.2f);
		Assert.Equal(VirusBoss.State.Roaring, boss.state);
		List<float> fell = new List<float>();
		// Every Transform in the scene is scanned, since the copies are not kept anywhere else.
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
			if (t.name == "Debris(Clone)") fell.Add(t.position.x);
		Assert.Equal(7, fell.Count);
		// Exact comparison works because each copy's x is copied from a spawn point's x, not
		// computed.
		Assert.All(fell, x => Assert.True(x == 2f || x == 6f));
		Assert.Empty(Host.exceptions);
	}

	// ---- Level scripts ----

	[Fact]
	public void TheEndingPlaysItsScenesThenHandsOverToTheCredits()
	{
		// Level3, where the ending plays.
		Samus samus = StartLevel("Level3");
		EndGameSequence ending = null;
		GenericTrigger trigger = null;
		Host.Build(() =>
		{
			ending = Obj("EndGameSequence", null, 2f).AddComponent<EndGameSequence>();
			// The ending starts disabled; the decon trigger, which lists its object as a target,
			// sets it going.
			ending.enabled = false;
			ending.scanLines1 = Hidden("ScanLines1", ending.transform).AddComponent<Animation>();
			// Both scan-line animations get a "Take 001" clip.
			ending.scanLines1.AddClip(Host.Clip(1f, true), "Take 001");
			ending.scanLines2 = Hidden("ScanLines2", ending.transform).AddComponent<Animation>();
			ending.scanLines2.AddClip(Host.Clip(1f, true), "Take 001");
			ending.screenStuff = new GameObject[] { Hidden("Screen", ending.transform) };
			ending.playerStandPosition = Obj("PlayerStandPosition", null, 3f).transform;
			ending.camPoint = Obj("CamPoint", ending.transform).transform;
			ending.walkEntryClip = Host.Clip(1.5f, true);
			ending.entrySurpriseClip = Host.Clip(1f, false);
			ending.attachedHead = Obj("AttachedHead", ending.transform);
			ending.detachedHead = Hidden("DetachedHead", ending.transform);
			ending.attachedArm = Obj("AttachedArm", ending.transform);
			ending.detachedArm = Hidden("DetachedArm", ending.transform);
			ending.steamParticle1 = Hidden("Steam1", ending.transform);
			ending.securityDroid = Hidden("SecurityDroid", ending.transform);
			Anim(ending.securityDroid, "RemoveHelmet", "RemoveHelmetIdle", "DropHelmet", "End");
			ending.headMat = new Material((Shader)null);
			ending.headLight = Obj("HeadLight", ending.transform).AddComponent<Light>();
			ending.headLight.intensity = 5.76f;
			ending.removedHeadLight = Obj("RemovedHeadLight", ending.transform).AddComponent<Light>();
			trigger = Obj("DeconTrigger").AddComponent<GenericTrigger>();
			trigger.targets = new GameObject[] { ending.gameObject };
		});

		// Entering the trigger walks the player to the stand position, x 3, shows the droid and
		// the screen, and disables the player script.
		trigger.SendMessage("OnTriggerEnter", samus.controller);
		RunUntil(() => DialogueSystem.main.enabled, 8f);
		Assert.Equal(3f, samus.transform.position.x, 3);
		Assert.True(ending.securityDroid.activeInHierarchy && ending.screenStuff[0].activeInHierarchy);
		Assert.False(samus.enabled);
		// The droid talks, scans the player twice and takes off the helmet between its lines, each
		// read for a while: the helmet drops a second into the fourth line.
		for (int i = 0; i < 4; i++)
		{
			// Each of the four lines waits 1.5 s before it is read, and the next one opens within
			// 10 s.
			Host.Run(1.5f);
			FinishDialogue();
			RunUntil(() => DialogueSystem.main.enabled, 10f);
		}
		Assert.True(ending.detachedHead.activeInHierarchy && !ending.attachedHead.activeInHierarchy);
		// By the fourth line the helmet has dropped, the head and arm are detached and the
		// player's health is 0.
		Assert.Equal(0f, samus.health);
		Assert.True(ending.detachedArm.activeInHierarchy);
		FinishDialogue();
		// 30 s after the last line the "to be continued" text shows, still in Level3.
		Host.Run(30f);
		Assert.Contains(Strings.toBeContinued, Host.guiText);
		Assert.Equal("Level3", Application.loadedLevelName);
		// 6 s more load the main menu with skipToCredits set; GameTest resets that static for each
		// test.
		Host.Run(6f);
		Assert.True(MainMenu.skipToCredits);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheFirstCombatCutSceneWakesASoldierThenTeachesCoverWithTimeStopped()
	{
		Samus samus = StartLevel("Level1");
		NIS_FirstCombat nis = null;
		EnemyBipedAI robot = null;
		GenericTrigger trigger = null;
		CoverSlotHolder crate = null;
		Host.Build(() =>
		{
			robot = Robot<EnemyBipedAI>("SoldierRobot", null, 9f);
			robot.anim.AddClip(Host.Clip(1f, true), "CrouchWaver");
			robot.anim.AddClip(Host.Clip(1f, false), "CrouchWaverStandUp");
			// The message sent to the robot itself puts it in its crouched state, which keeps it
			// invulnerable until the scene.
			robot.messageToSendSelf = "Init_CrouchWaver";
			nis = Obj("NIS_FirstCombat", null, 6f).AddComponent<NIS_FirstCombat>();
			// The scene's script stays disabled even while it runs, as asserted after the trigger.
			nis.enabled = false;
			nis.enemyScript = robot;
			nis.col = nis.gameObject.AddComponent<BoxCollider>();
			trigger = Obj("NISTrigger", null, 1f).AddComponent<GenericTrigger>();
			trigger.targets = new GameObject[] { nis.gameObject };
			crate = Crate(3f);
		});
		Host.Frame();
		// Before the trigger the crouched robot cannot be hurt.
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.Invulnerable, robot.state);

		// The trigger starts the scene: within 3 s the player is held and a conversation is open.
		trigger.SendMessage("OnTriggerEnter", samus.controller);
		RunUntil(() => DialogueSystem.main.enabled, 3f);
		Assert.Equal(Samus.State.NIS, Samus.state);
		Assert.False(nis.enabled);
		// Awake, the soldier sees the player.
		FinishDialogue();
		// After the conversation the robot attacks, time stands still and cover is allowed.
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.Attacking, robot.state);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(samus.canCover);

		// Holding the cover key gives time and the controls back; the player runs into cover.
		Host.Hold(KeyCode.E, true);
		Host.Hold(KeyCode.D, true);
		Host.Run(0.2f);
		Assert.Equal(1f, Time.timeScale);
		// The player's right cover collider meeting the crate's collider is what lets the player
		// into cover.
		samus.coverColliderRight.SendMessage("OnTriggerEnter", crate.collider);
		Host.Run(1f);
		Host.Hold(KeyCode.D, false);
		Host.Hold(KeyCode.E, false);
		// Once in cover, time stops again for the cover tutorial.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(Strings.UseCoverWisely, Host.guiText);
		// Two Space presses dismiss it: time runs and the player hides in cover, able to jump.
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Host.Press(KeyCode.Space);
		Host.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Samus.State.CoverHiding, Samus.state);
		Assert.True(samus.canJump);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheScavengersLogShowsWhereToCoatTheMainboardWhichRestoresThePower()
	{
		StartLevel();
		// The log tutorial is marked seen, so closing the log does not also explain the logs as in
		// the interface test.
		UserData.hasSeenLogTutorial = true;
		LabPDA pda = null;
		PourSuperConductorPoint pour = null;
		Mainframe mainframe = null;
		LightFlickerer lights = null;
		ObservationMaintenenceComputer computer = null;
		Host.Build(() =>
		{
			pda = Obj("LabPDA", null, 2f).AddComponent<LabPDA>();
			pda.conversationName = "Log_LabPDA";
			pda.wwiseEventName = "E2_PickupPaperNote";
			pour = Obj("PourSuperConductorPoint", null, 4f).AddComponent<PourSuperConductorPoint>();
			// The pour point takes the superconductor and gives the item named here, the Mainboard
			// the test waits for.
			pour.matchingUID = "Superconductor";
			pour.myName = "Mainboard";
			pour.description = "A mainboard coated in superconductor.";
			pour.uid = "Mainboard";

			computer = Obj("ObservationMaintenenceComputer", null, 1f).AddComponent<ObservationMaintenenceComputer>();
			computer.compScreen = computer.gameObject.AddComponent<MeshRenderer>();
			// The computer's screen starts off; the test takes it coming on as the power being
			// back.
			computer.compScreen.enabled = false;
			lights = Obj("ObservationLights").AddComponent<LightFlickerer>();
			lights.gameObject.AddComponent<FlickerGeneric>();
			lights.lights = new Light[] { Obj("Light", lights.transform).AddComponent<Light>() };
			lights.mats = new Material[0];
			lights.brightMats = new Material[0];
			lights.stuffToEnableOnPowerup = new GameObject[0];
			lights.stuffToDestroyOnPowerup = new GameObject[0];
			lights.compScript = computer;
			// The mainframe's AI screen; the test expects MainframeAIFlickerer.instance to be
			// active after the power returns.
			MainframeAIFlickerer screen = Obj("MainframeAIScreen").AddComponent<MainframeAIFlickerer>();
			screen.mat = new Material((Shader)null);
			screen.flicker = screen.gameObject.AddComponent<FlickerGeneric>();
			mainframe = Obj("Mainframe", null, 6f).AddComponent<Mainframe>();
			mainframe.matchingUID = "Mainboard";
			mainframe.lightFlicker = lights;
			mainframe.compScreen = Obj("MainframeScreen", mainframe.transform).AddComponent<MeshRenderer>();
			mainframe.fiddleWithTruck = Host.Clip(1f, false);
			mainframe.avatarDP = Point("AvatarDP", mainframe.transform, "A dark screen.");
			// The hackable data point starts hidden.
			mainframe.hackableDP = Hidden("HackableDP", mainframe.transform);
		});
		Inventory.inventory.Add(new Item("Superconductor", "Superconductive fluid.", "Superconductor", null));
		Host.Frame();

		// Before the log tells of the board, the fluid has no use here.
		UseCarried("Superconductor", pour);
		Host.Frame();
		Assert.Contains(Strings.thatDoesntWork, Host.guiText);

		// Reading the fifth entry of the scavenger's log.
		pda.SendMessage("Used");
		RunUntil(() => DialogueSystem.main.enabled, 5f);
		Assert.Equal(0f, Time.timeScale);
		// Next, then the fifth row of the list (Choose(4)) shows entry 5.
		Next();
		Choose(4);
		Assert.Contains(Host.guiText, text => text.StartsWith(Strings.observationPDAEntry5));
		Next();
		// Choose(0), then after Next Choose(5), the sixth row, closes the log with time running
		// and the player idle.
		Choose(0);
		Next();
		Choose(5);
		Assert.False(DialogueSystem.main.enabled);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Samus.State.Idle, Samus.state);

		UseCarried("Superconductor", pour);
		// The fluid is used up and the Mainboard appears in the inventory within 10 s, with the
		// pour sound posted and the use saved.
		RunUntil(() => Inventory.inventory.Exists(item => item.uid == "Mainboard"), 10f);
		Assert.NotNull(pour.gameObject.GetComponent("E2_4_PourSuperconductiveFluid"));
		Assert.True(SaveManager.LoadHasUsedItem("HasUsedSuperconductor"));
		Host.Run(1f);
		Assert.Equal(Samus.State.Idle, Samus.state);

		// The coated board in the mainframe brings the power back, and the observation room's
		// computer with it.
		UseCarried("Mainboard", mainframe);
		RunUntil(() => computer.compScreen.enabled, 10f);
		// The flickering has stopped, with the light at an intensity of 1.5.
		Assert.False(lights.enabled);
		Assert.Equal(1.5f, lights.lights[0].intensity);
		Assert.True(MainframeAIFlickerer.instance.gameObject.activeInHierarchy);
		Assert.Equal(Strings.labsMainframeAvatarDPText2, mainframe.avatarDP.text);
		Host.Run(5.5f);
		// 5.5 s later the mainframe object has destroyed itself and its use is saved.
		Assert.True(mainframe == null);
		Assert.True(SaveManager.LoadHasUsedItem("HasUsedMainboard"));
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ATriggerActivatorShowsItsTargetsOnceWhenThePlayerEnters()
	{
		Samus samus = StartLevel();
		GenericTriggerActivator trigger = null;
		GameObject[] flies = null;
		Host.Build(() =>
		{
			flies = new GameObject[] { Hidden("Flies1"), Hidden("Flies2") };
			trigger = Obj("FliesTrigger").AddComponent<GenericTriggerActivator>();
			trigger.targets = flies;
			trigger.WwiseEventName = "E2_5_FliesBuzz";
		});

		// Only the player's controller sets it off.
		trigger.SendMessage("OnTriggerEnter", samus.hitColliderBody);
		Assert.False(flies[0].activeInHierarchy);
		trigger.SendMessage("OnTriggerEnter", samus.controller);
		Assert.True(flies[0].activeInHierarchy && flies[1].activeInHierarchy);
		// Both targets show at once, with the buzz posted on the first.
		Assert.NotNull(flies[0].GetComponent("E2_5_FliesBuzz"));
		Host.Frame();
		// The trigger is gone after one frame, so it fires once.
		Assert.True(trigger == null);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// The old man by the truck with the merry-go-round and the mushroom it kills, and the boy.
	/// </summary>
	static TruckOldMan OldMan()
	{
		TruckOldMan man = Obj("TruckOldMan", null, 3f).AddComponent<TruckOldMan>();
		man.cameraPointMRG = Obj("CameraPointMRG", man.transform).transform;
		man.cameraPointTruck = Obj("CameraPointTruck", man.transform).transform;
		man.largeMushroomDeathParticle = Hidden("MushroomDeathParticle", man.transform);
		// Each of the three animations gets a "Take 001" clip.
		man.wireAnim = Anim(Obj("MGRWire", man.transform), "Take 001");
		man.merryGoRoundAnim = Anim(Obj("MerryGoRound", man.transform), "Take 001");
		man.mushroomAnim = Anim(Obj("LargeMushroom", man.transform), "Take 001");
		man.truckTestSpeakerRen = Obj("TruckTestSpeaker").AddComponent<MeshRenderer>();
		man.MgrTestSpeakerRen = Obj("MGRTestSpeaker").AddComponent<MeshRenderer>();
		// The boy's data point is a plain object.
		man.boyDP = Obj("BoyDP");
		return man;
	}

	// The truck test and the merry-go-round test, in one talk with the ride already wired or in two
	// with the wiring between them, each give a point; both stay passed after a load.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BothTestsOfTheOldManStayPassedAfterALoad(bool wiredFirst)
	{
		StartLevel();
		TruckOldMan man = null;
		Host.Build(() => man = OldMan());
		Host.Frame();
		// wiredFirst true means one talk runs both tests; false means two talks with the wiring
		// between.
		man.wired = wiredFirst;
		// The loop starts at 1 when wired first, so one Talk; otherwise at 0, for two.
		for (int talk = wiredFirst ? 1 : 0; talk < 2; talk++)
		{
			man.SendMessage("Talk");
			// Each test plays on a while between its lines, until it gives control back.
			for (float t = 0f; man != null && (t == 0f || Samus.state != Samus.State.Idle); t += Host.frameTime)
			{
				// A test that has not handed control back within 30 s fails the run.
				Assert.True(t < 30f, "timed out");
				// Conversations open during a test are read through as they come.
				if (DialogueSystem.main.enabled) FinishDialogue();
				Host.Frame();
			}
			// After the first of two talks the ride is wired, as the spool would do.
			if (man != null) man.wired = true;
		}
		Host.Run(2f);
		// After both tests the old man has destroyed himself and the level has two merit points.
		Assert.True(man == null);
		Assert.Equal(2, UserData.level2MeritPoints);
		Assert.Equal(Samus.State.Idle, Samus.state);

		// The rebuild registers the old man again for the load, which then removes him and keeps
		// both points.
		InLevel(level => OldMan());
		LoadSave();
		Assert.Empty(Object.FindObjectsOfType<TruckOldMan>());
		Assert.Equal(2, UserData.level2MeritPoints);
		Assert.Empty(Host.exceptions);
	}

	// The wire from the spool goes onto the truck one strand at a time, and only the second strand
	// wires it for the old man's test and ends the pickup at the pile.
	[Fact]
	public void TheTruckIsWiredOnlyByTheSecondStrand()
	{
		StartLevel();
		TruckOldMan man = null;
		GameObject wireL = null, wireR = null, wireC = null, pileTrigger = null;
		TruckTire[] strands = new TruckTire[2];
		Host.Build(() =>
		{
			man = OldMan();
			wireL = Obj("WireL");
			// WireL starts shown, WireR and WireC hidden; each strand changes which ones show.
			wireR = Hidden("WireR");
			wireC = Hidden("WireC");
			pileTrigger = Obj("LocalPileTrigger");
			pileTrigger.AddComponent<SpoolInventoryTrigger>();
			GameObject pileLarge = Obj("PileLarge"), pileSmall = Hidden("PileSmall"), pileDP = Obj("WirePileDP");
			for (int i = 0; i < 2; i++)
			{
				TruckTire strand = Obj("TruckTire" + i, null, 5f).AddComponent<TruckTire>();
				strand.gameObject.AddComponent<BoxCollider>();
				// Each strand starts with the tire off and takes the loose spool wire.
				strand.tireOff = true;
				strand.matchingUID = "LooseSpoolWire";
				// destroy set: a used strand destroys itself, which is how the test waits for it.
				strand.destroy = true;
				strand.walkToPoint = Obj("WalkToPoint", strand.transform, -0.5f).transform;
				strand.spoolCamPoint = Obj("SpoolCamPoint", strand.transform).transform;
				strand.wireL = wireL;
				strand.wireR = wireR;
				strand.wireC = wireC;
				strand.pileLarge = pileLarge;
				strand.pileSmall = pileSmall;
				strand.wirePileDP = pileDP;
				strand.localPileTrigger = pileTrigger;
				strand.oldMan = man;
				strands[i] = strand;
			}
		});
		Host.Frame();

		// After the first strand WireL and WireR show, the man is not wired and the pile trigger
		// stays.
		Use("LooseSpoolWire", strands[0]);
		RunUntil(() => strands[0] == null, 10f);
		Assert.True(wireR.activeInHierarchy && wireL.activeInHierarchy && !wireC.activeInHierarchy);
		Assert.False(man.wired);
		Assert.True(pileTrigger != null);
		Assert.Equal(Samus.State.Idle, Samus.state);

		// The second strand shows WireC, hides WireL, wires the man and destroys the pile trigger.
		Use("LooseSpoolWire", strands[1]);
		RunUntil(() => strands[1] == null, 10f);
		Assert.True(wireC.activeInHierarchy && !wireL.activeInHierarchy);
		Assert.True(man.wired);
		Assert.True(pileTrigger == null);
		Assert.Empty(Host.exceptions);
	}

	// A graduation elevator whose car has no meshes to hide carries the player up and gives control
	// back once the player has stepped out.
	[Fact]
	public void TheGraduationElevatorCarriesThePlayerUpAndGivesControlBack()
	{
		Samus samus = StartLevel();
		GraduationElevator lift = null;
		Host.Build(() =>
		{
			// GraduationElevator3 fills a GraduationElevator variable, so it derives from that
			// type.
			lift = Obj("GraduationElevator", null, 2f).AddComponent<GraduationElevator3>();
			lift.elevator = Obj("Car", null, 2f).transform;
			lift.startPosition = Obj("CarStart", null, 2f).transform;
			lift.endPosition = Obj("CarEnd", null, 2f, 12f).transform;
			// The stand position is a child of the car, so it rises with the car.
			lift.standPosition = Obj("StandPosition", lift.elevator).transform;
			lift.standPosition.localPosition = new Vector3(0f, 0f, 1f);
			// No player meshes, so the lift has none to hide.
			lift.playerMeshs = new GameObject[0];
		});

		lift.SendMessage("Used");
		// Used puts the player on the car, then the player steps off idle within 15 s with no
		// parent.
		RunUntil(() => samus.transform.parent == lift.elevator, 10f);
		RunUntil(() => Samus.state == Samus.State.Idle, 15f);
		Assert.Null(samus.transform.parent);
		// The car ends at y 12, the second number given to CarEnd.
		Assert.Equal(12f, lift.elevator.position.y);
		Assert.False(samus.transferToNIS);
		Assert.Empty(Host.exceptions);
	}

	// The speaker of the graduation test stays dead until the loose wire is plugged in.
	[Fact]
	public void TheGraduationSpeakerTalksOnlyOnceTheLooseWireIsPluggedIn()
	{
		StartLevel();
		GraduationSpeaker speaker = null;
		LooseWire wire = null;
		Host.Build(() =>
		{
			speaker = Obj("GraduationSpeaker", null, 4f).AddComponent<GraduationSpeaker>();
			speaker.conversationName = "Return Civic";
			wire = Obj("LooseWire", null, 2f).AddComponent<LooseWire>();
			wire.anim = Anim(wire.gameObject, "plug");
			wire.samusPlugAnim = Host.Clip(1f, false);
			wire.graduationSpeaker = speaker;
			// The security panel has no parent; plugging in the wire rewrites its text.
			wire.securityPanel = Point("SecurityPanelDP", null, "It says \"Security\" on it.");
			wire.myLight = Obj("SecurityPanelLight").AddComponent<SecurityPannelLight>();
			wire.myLight.gameObject.AddComponent<MeshRenderer>();
			wire.sparks = Obj("Sparks", wire.transform);
			wire.soundPointBone8 = Obj("Bone8", wire.transform);
		});
		Host.Frame();

		// Without power the speaker answers with iCant and leaves the player idle.
		speaker.SendMessage("Talk");
		Host.Frame();
		Assert.Contains(Strings.iCant, Host.guiText);
		Assert.Equal(Samus.State.Idle, Samus.state);

		// Used plugs the wire in and powers the speaker within 5 s; the wire object is destroyed a
		// frame later.
		wire.SendMessage("Used");
		RunUntil(() => speaker.hasPower, 5f);
		Assert.Equal(Strings.DPLvl2SecurityPannelFixed, wire.securityPanel.text);
		Host.Frame();
		Assert.True(wire == null);

		// Powered, the speaker opens its conversation.
		speaker.SendMessage("Talk");
		RunUntil(() => DialogueSystem.main.enabled, 5f);
		FinishDialogue();
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	// ---- Soldier robots and mushrooms ----

	[Fact]
	public void AShotSoldierRunsForTheCoverBetweenItAndThePlayerAndSlidesBehindIt()
	{
		Samus samus = StartLevel();
		// x is the player's start; the robot and the crate are placed relative to it.
		float x = samus.transform.position.x;
		EnemyBipedAI robot = null;
		CoverSlotHolder crate = null;
		Host.Build(() =>
		{
			robot = Robot<EnemyBipedAI>("SoldierRobot", null, x - 8f);
			// The robot's state is set directly to Idle, so it stands until shot.
			robot.state = EnemyBipedAI.EnemyBipedAIState.Idle;
			crate = Crate(x - 4f);
		});
		Host.Frame();

		Shoot(robot.hitColliderBody, 0.2f);
		// A shot sends the robot running for cover at once, taking the crate's left side.
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.RunningForCover, robot.state);
		// The robot at x-8 and the crate at x-4: the left side is the one facing away from the
		// player.
		Assert.Equal(robot, crate.leftSideOccupant);
		// Its probe meets the crate's near edge short of the place behind it.
		RunUntil(() => robot.transform.position.x >= x - 5.6f, 2f);
		robot.coverColliderRight.SendMessage("OnTriggerEnter", crate.collider);
		RunUntil(() => robot.state == EnemyBipedAI.EnemyBipedAIState.CoverHiding, 1f);
		// It settles at x-5, one unit short of the crate at x-4.
		Assert.Equal(x - 5f, robot.transform.position.x, 3);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// The mushroom that controls the others, with the trigger around it that the player walks into.
	/// </summary>
	static EnemyMushroom Mushroom(out GenericTrigger trigger)
	{
		EnemyMushroom mushroom = null;
		GenericTrigger around = null;
		Host.Build(() =>
		{
			GameObject root = Obj("EnemyMushroom", null, 3f);
			root.AddComponent<BoxCollider>();
			mushroom = root.AddComponent<EnemyMushroom>();
			// The controller mushroom, whose state the others would follow.
			mushroom.iAmTheController = true;
			mushroom.anim = Anim(root, "Puff", "Die", "Grow");
			mushroom.ren = root.AddComponent<MeshRenderer>();
			// Two materials, each built from a null shader.
			mushroom.mat1 = new Material((Shader)null);
			mushroom.mat2 = new Material((Shader)null);
			mushroom.baseBone = root.transform;
			mushroom.dataPoint = Obj("MushroomDP", root.transform);
			mushroom.deathParticle = Hidden("MushroomDeath");
			mushroom.deathPoisonParticle = Hidden("MushroomDeathPoison");
			mushroom.attackParticle = Hidden("AcidCloud");
			// The trigger around the mushroom targets its root, so entering it reaches the
			// mushroom.
			around = Obj("MushroomTrigger", null, 3f).AddComponent<GenericTrigger>();
			around.targets = new GameObject[] { root };
		});
		// C# allows no out parameter inside a lambda, so the trigger is held in a local and copied
		// out after the build.
		trigger = around;
		return mushroom;
	}

	[Fact]
	public void APoisonedMushroomShotMidPuffPuffsAgainOnceRegrownAndALoadFromBeforeMakesItHarmless()
	{
		Samus samus = StartLevel();
		GenericTrigger trigger;
		EnemyMushroom mushroom = Mushroom(out trigger);
		Host.Frame();
		// Saved before poisoning, so the later load returns a harmless mushroom.
		SaveManager.Save();

		// After 3 s poisoned, entering the trigger starts a puff within 0.2 s.
		EnemyMushroom.SetAllMushroomsToPoisonous();
		Host.Run(3f);
		trigger.SendMessage("OnTriggerEnter", samus.controller);
		Host.Run(0.2f);
		Assert.True(mushroom.anim.IsPlaying("Puff"));
		// Shot mid-puff, it dies at once and regrows within 12 s.
		Shoot(mushroom);
		Assert.False(mushroom.alive);
		RunUntil(() => mushroom.alive, 12f);
		// Regrown, it puffs again when the player enters.
		trigger.SendMessage("OnTriggerEnter", samus.controller);
		Host.Frame();
		Assert.True(mushroom.anim.IsPlaying("Puff"));

		// Each rebuild reassigns the outer trigger, so after the load it names the new trigger.
		InLevel(name => Mushroom(out trigger));
		LoadSave();
		Host.Frame();
		// Samus.instance, not the samus local, is the player built by the load.
		trigger.SendMessage("OnTriggerEnter", Samus.instance.controller);
		Host.Frame();
		// Read through EnemyMushroom.avatar, since the mushroom local names the object from before
		// the load.
		Assert.False(EnemyMushroom.avatar.anim.IsPlaying("Puff"));
		Assert.Empty(Host.exceptions);
	}
}
