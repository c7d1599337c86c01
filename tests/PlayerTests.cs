using UnityEngine;
using Xunit;
using static Robots;

/// <summary>
/// The player in a level: moving and jumping, the weapon, cover, damage
/// and death, ladders; and the camera that follows it. There is no physics in the stand-in, so a
/// test sends the trigger messages that touching colliders would, and hands a shot's ray to the
/// collider it would meet.
/// </summary>
public class PlayerTests : GameTest
{
	/// <summary>
	/// Loads a level with the player in it; a tap of Q hands the controls to the keyboard, as the
	/// game does with the device last used.
	/// </summary>
	static Samus StartLevel()
	{
		Host.LoadLevel("Level1");
		Host.Press(KeyCode.Q);
		Host.Run(0.1f);
		return Samus.instance;
	}

	static void Touch(Collider probe, Collider other)
	{
		probe.SendMessage("OnTriggerEnter", other);
	}

	/// <summary>
	/// A soldier robot standing idle at x, facing left, as a level holds it.
	/// </summary>
	static EnemyBipedAI Robot(float x, float y = 0f)
	{
		EnemyBipedAI robot = null;
		Host.Build(() =>
		{
			robot = Robots.Robot<EnemyBipedAI>("SoldierRobot", null, x, y);
			robot.state = EnemyBipedAI.EnemyBipedAIState.Idle;
		});
		return robot;
	}

	[Fact]
	public void WalksAndJumps()
	{
		Samus samus = StartLevel();
		float startX = samus.transform.position.x;

		Host.Hold(KeyCode.D, true);
		Host.Run(1f);
		Assert.True(samus.transform.position.x > startX + 2f);
		Assert.Equal(Samus.State.Walking, Samus.state);
		Host.Hold(KeyCode.D, false);
		Host.Run(1f);
		Assert.Equal(Samus.State.Idle, Samus.state);

		float groundY = samus.transform.position.y;
		Host.Press(KeyCode.Space);
		Host.Frame();
		samus.controller.isGrounded = false;
		Host.Run(0.2f);
		Assert.Equal(Samus.State.Airborne, Samus.state);
		Assert.True(samus.transform.position.y > groundY + 0.5f);
		Host.Run(0.3f);
		Assert.Equal(Samus.State.Airborne, Samus.state);
		samus.controller.isGrounded = true;
		Host.Frame();
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void GrabsALedgeInTheAirAndClimbsOnto()
	{
		Samus samus = StartLevel();
		Collider edge = Box("Ledge", "Edge", 0.5f, 2.5f);

		Host.Press(KeyCode.Space);
		Host.Frame();
		samus.controller.isGrounded = false;
		Host.Run(0.1f);
		// Too soon after take-off: the ledge the jump left from is not grabbed yet.
		Touch(samus.hangColliderRight, edge);
		Host.Frame();
		Assert.Equal(Samus.State.Airborne, Samus.state);

		Host.Run(0.25f);
		Assert.Equal(Samus.State.Hanging, Samus.state);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(0.5f, 1.1f, 0f), samus.transform.position);

		Host.Press(KeyCode.Space);
		Host.Run(1.2f);
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.Equal(1.4f, samus.transform.position.x, 3);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// A second's run to the right, then a jump that meets a wall ahead; D is still held if
	/// keepRunning.
	/// </summary>
	static Collider JumpAtAWall(Samus samus, bool keepRunning)
	{
		Host.Hold(KeyCode.D, true);
		Host.Run(1f);
		Collider wall = Box("Wall", "GroundCollider", samus.transform.position.x + 1f, 1f);
		Host.Hold(KeyCode.D, keepRunning);
		Host.Press(KeyCode.Space);
		Host.Frame();
		samus.controller.isGrounded = false;
		Touch(samus.wallColliderRight, wall);
		return wall;
	}

	[Fact]
	public void ClingsToAWallAtFullRunAndJumpsAwayFromIt()
	{
		Samus samus = StartLevel();
		Collider wall = JumpAtAWall(samus, true);
		Host.Run(0.1f);
		Assert.Equal(Samus.State.WallClinging, Samus.state);

		Host.Hold(KeyCode.D, false);
		Vector3 atWall = samus.transform.position;
		Host.Press(KeyCode.Space);
		Host.Frame();
		// The jump carries the probe off the wall.
		samus.wallColliderRight.SendMessage("OnTriggerExit", wall);
		Host.Run(0.2f);
		Assert.Equal(Samus.State.Airborne, Samus.state);
		Assert.True(samus.transform.position.y > atWall.y + 1f);
		Assert.True(samus.transform.position.x < atWall.x - 0.5f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void AJumpAtWalkingSpeedDoesNotClingToTheWall()
	{
		UserData.canShoot = true;
		Samus samus = StartLevel();

		// With the weapon drawn the player walks; D is let go at the jump, as held in the air it
		// speeds the player up to run speed.
		Host.Hold(KeyCode.Mouse1, true);
		JumpAtAWall(samus, false);
		Host.Run(0.2f);
		Assert.Equal(Samus.State.Airborne, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void DrawsAndFiresTheWeaponAtARobot()
	{
		// The blaster has been picked up.
		UserData.canShoot = true;
		Samus samus = StartLevel();
		EnemyBipedAI robot = Robot(6f);

		// The right mouse button aims.
		Host.Hold(KeyCode.Mouse1, true);
		Host.Run(0.5f);
		Assert.Equal(Samus.State.IdleWithWeapon, Samus.state);
		Assert.Equal(samus.handSlot, samus.weapon.parent);

		// A held trigger charges the shot and fires at full charge.
		Host.Hold(KeyCode.Mouse0, true);
		Host.Run(0.3f);
		Assert.Null(samus.gunAudioSource.GetComponent("Player_WeaponFire"));
		Host.Run(0.3f);
		Assert.NotNull(samus.gunAudioSource.GetComponent("Player_WeaponFire"));
		Assert.NotNull(samus.flashPoint.gameObject.GetComponentInChildren<ParticleSystem>());

		// The shot's ray meets the robot's body, with the blaster's damage and the point hit.
		robot.hitColliderBody.SendMessage("BlasterHit", new float[] { 0.5f, 6f, 1f });
		Assert.Equal(0.5f, robot.energy);
		Assert.True(robot.aggro);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void EntersCoverAndLeavesIt()
	{
		Samus samus = StartLevel();
		CoverSlotHolder crate = Crate(2f);

		Host.Hold(KeyCode.D, true);
		Host.Run(0.2f);
		Touch(samus.coverColliderRight, crate.collider);
		Host.Hold(KeyCode.E, true);
		Host.Run(1f);
		Assert.Equal(Samus.State.CoverHiding, Samus.state);
		Assert.Equal(2f - 1.05f, samus.transform.position.x, 3);
		Assert.Equal(samus, crate.leftSideOccupant);
		Assert.True(crate.rightSideFree);

		Host.Hold(KeyCode.D, false);
		Host.Hold(KeyCode.E, false);
		Host.Hold(KeyCode.A, true);
		Host.Frame();
		Assert.Equal(Samus.State.Walking, Samus.state);
		Assert.True(crate.leftSideFree);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ACoverSideThatIsTakenIsRefused()
	{
		Samus samus = StartLevel();
		CoverSlotHolder crate = Crate(2f);
		EnemyBipedAI robot = Robot(10f);
		crate.ClaimLeftSide(robot);

		Host.Hold(KeyCode.D, true);
		Host.Hold(KeyCode.E, true);
		Host.Run(0.2f);
		Touch(samus.coverColliderRight, crate.collider);
		Host.Run(0.5f);
		Assert.Equal(Samus.State.Walking, Samus.state);
		Assert.Equal(robot, crate.leftSideOccupant);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void VaultingOverCoverTakesDownTheRobotOnTheFarSide()
	{
		Samus samus = StartLevel();
		CoverSlotHolder crate = Crate(2f);
		EnemyBipedAI robot = Robot(1.2f);
		crate.ClaimLeftSide(robot);
		samus.transform.position = new Vector3(4f, 0f, 0f);

		Host.Hold(KeyCode.A, true);
		Host.Run(0.2f);
		Touch(samus.coverColliderLeft, crate.collider);
		Host.Hold(KeyCode.E, true);
		Host.Run(1f);
		Assert.Equal(Samus.State.CoverHiding, Samus.state);
		Assert.Equal(samus, crate.rightSideOccupant);

		Host.Hold(KeyCode.A, false);
		Host.Hold(KeyCode.E, false);
		Host.Press(KeyCode.Space);
		Host.Frame();
		Assert.Equal(Samus.State.CoverVaultingTakeDown, Samus.state);
		Assert.True(crate.rightSideFree);
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.NIS, robot.state);
		Host.Run(0.5f);
		Assert.True(robot.anim.IsPlaying("CoverDie"));
		// Once the take-down ends the player is put down past the cover.
		Host.Run(2f);
		Assert.True(samus.transform.position.x < 2f);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheTakeDownKeyBehindARobotThatFacesAwayTakesItDown()
	{
		StartLevel();
		// The robot faces left; the player stands at its back.
		EnemyBipedAI robot = Robot(-1f);

		Host.Press(KeyCode.F);
		Host.Frame();
		Assert.Equal(Samus.State.SilentKilling, Samus.state);
		Assert.Equal(0f, robot.energy);
		Assert.True(robot.anim.IsPlaying("TakenDownBehind"));
		// It dies once that animation has played out, not before.
		Host.Run(0.5f);
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.TakenDown, robot.state);
		Host.Run(1f);
		Assert.Equal(EnemyBipedAI.EnemyBipedAIState.Dead, robot.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ShotsBreakTheShieldThenKillAndTheLastSaveIsReloaded()
	{
		Samus samus = StartLevel();
		samus.transform.position = new Vector3(3f, 0f, 0f);
		SaveManager.Save();
		samus.transform.position = new Vector3(8f, 0f, 0f);

		// The robot's shots meet the shield while it stands, then the body.
		Collider shield = samus.forceFieldMesh.collider;
		float[] shot = { 0.4f, 10f, 1f };
		while (samus.energy > 0f)
		{
			shield.SendMessage("BlasterHit", shot);
			Host.Frame();
		}
		Host.Run(0.2f);
		Assert.False(samus.forceFieldMesh.gameObject.activeInHierarchy);
		Assert.Equal(2f, samus.health);

		while (samus.health > 0f)
		{
			samus.hitColliderBody.SendMessage("BlasterHit", shot);
			Host.Frame();
		}
		Assert.Equal(Samus.State.NIS, Samus.state);
		Assert.True(samus.anim.IsPlaying("DieFallBackward"));
		Host.Run(3.5f);
		Assert.Equal(Samus.State.Dead, Samus.state);

		Host.Press(KeyCode.Space);
		Host.Run(3f);
		Assert.Equal("Level1", Application.loadedLevelName);
		// The level is built anew, with the player at the saved place.
		Assert.True(samus == null);
		Assert.Equal(3f, Samus.instance.transform.position.x, 3);
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void ClimbsALadderFromTheBottomToTheMiddle()
	{
		Samus samus = StartLevel();
		LadderClimber ladder = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("Ladder");
			ladder = go.AddComponent<LadderClimber>();
			ladder.ladderClimbAnim = Host.Clip(1f, true);
			ladder.canClimbDown = true;
			ladder.stuffToEnableOnTop = new GameObject[0];
			ladder.stuffToEnableOnBottom = new GameObject[0];
			ladder.bottomCollider = Zone("Bottom", go.transform);
			ladder.middleCollider = Zone("Middle", go.transform);
			ladder.topCollider = Zone("Top", go.transform);
			ladder.bottomPoint = Point("BottomPoint", go.transform, 1f, 0f, 0f);
			ladder.bottomBackPoint = Point("BottomBackPoint", go.transform, 1f, 0f, 1f);
			ladder.middleBackPoint = Point("MiddleBackPoint", go.transform, 1f, 4f, 1f);
			ladder.middlePoint = Point("MiddlePoint", go.transform, 1f, 4f, 0f);
			ladder.topBackPoint = Point("TopBackPoint", go.transform, 1f, 8f, 1f);
			ladder.topPoint = Point("TopPoint", go.transform, 1f, 8f, 0f);
		});
		Host.Frame();

		ladder.bottomCollider.SendMessage("OnTriggerEnter", samus.controller);
		Host.Frame();
		Assert.Contains(Strings.UseLadderUp, string.Join("\n", Host.guiText));

		Host.Hold(KeyCode.W, true);
		Host.Frame();
		Assert.Equal(Samus.State.NIS, Samus.state);
		Host.Hold(KeyCode.W, false);
		for (int i = 0; i < 200 && Samus.state == Samus.State.NIS; i++) Host.Frame();
		Assert.Equal(Samus.State.Idle, Samus.state);
		Assert.Equal(new Vector3(1f, 4f, 0f), samus.transform.position);
		Assert.Empty(Host.exceptions);
	}

	static ColliderWithDelegates Zone(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		return go.AddComponent<ColliderWithDelegates>();
	}

	static Transform Point(string name, Transform parent, float x, float y, float z)
	{
		Transform t = Obj(name, parent).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	[Fact]
	public void TheCameraFollowsThePlayerAndKeepsToItsModes()
	{
		Samus samus = StartLevel();
		Transform cam = PlayerCameraController.instance.transform;
		Vector3 offset = cam.position - samus.transform.position;

		Host.Hold(KeyCode.D, true);
		Host.Run(1f);
		Host.Hold(KeyCode.D, false);
		Host.Run(2f);
		Assert.Equal(samus.transform.position.x + offset.x, cam.position.x, 2);

		// A camera trigger holds x and y at its point; the player keeps z.
		samus.CameraTriggerEntered(new Vector3(20f, 5f, -3f), true, true, false);
		PlayerCameraController.instance.SnapToTarget();
		Assert.Equal(new Vector3(20f, 5f, samus.transform.position.z + offset.z), cam.position);

		// A robot in range takes the camera for the fight only once no trigger holds it.
		EnemyBipedAI robot = Robot(samus.transform.position.x + 8f, samus.transform.position.y);
		Host.Run(0.1f);
		Assert.False(PlayerCameraController.instance.combatCam);
		samus.CameraTriggerExited();
		Host.Frame();
		Assert.True(PlayerCameraController.instance.combatCam);
		PlayerCameraController.instance.SnapToTarget();
		Assert.Equal(samus.transform.position.x + 4f, cam.position.x, 3);
		Assert.Equal(samus.transform.position.z + offset.z - 4f, cam.position.z, 3);

		robot.transform.position = robot.transform.position + new Vector3(10f, 0f, 0f);
		Host.Frame();
		Assert.False(PlayerCameraController.instance.combatCam);
		Assert.Empty(Host.exceptions);
	}

	[Fact]
	public void TheCameraRidesAnElevatorAndShakes()
	{
		Samus samus = StartLevel();
		Transform cam = PlayerCameraController.instance.transform;
		ElevatorActionCameraTrigger trigger = null;
		Host.Build(() =>
		{
			GameObject go = new GameObject("ElevatorCamera");
			trigger = go.AddComponent<ElevatorActionCameraTrigger>();
			trigger.bottomPoint = Point("Bottom", go.transform, 0f, 0f, -10f);
			trigger.topPoint = Point("Top", go.transform, 0f, 20f, -20f);
			trigger.playerBottomPoint = Point("PlayerBottom", go.transform, 0f, 0f, 0f);
			trigger.playerTopPoint = Point("PlayerTop", go.transform, 0f, 10f, 0f);
		});
		trigger.SendMessage("OnTriggerEnter", samus.controller);
		samus.transform.position = new Vector3(0f, 5f, 0f);
		PlayerCameraController.instance.SnapToTarget();
		Assert.Equal(new Vector3(0f, 10f, -15f), cam.position);
		trigger.SendMessage("OnTriggerExit", samus.controller);
		Assert.False(PlayerCameraController.instance.elevatorAction);

		Transform view = Camera.main.transform;
		Vector3 rest = view.localPosition;
		CameraShake.instance.Shake(0.5f, 0.015f);
		Host.Frame();
		Assert.NotEqual(rest, view.localPosition);
		Host.Run(0.5f);
		Assert.Equal(rest, view.localPosition);
		Assert.Empty(Host.exceptions);
	}
}
