// The player as a level holds it: Samus with the parts its Awake and its states read, as blank
// objects (probes, hit colliders, lights, the weapon and its slots, the animation clips it plays),
// and the camera rig that follows it.
using UnityEngine;

public static partial class Scenes
{
	// The clips Samus plays, and those that level scripts play on it without adding them: name,
	// length in seconds, loop.
	static readonly object[] playerClips =
	{
		"Idle", 2f, true, "Walk", 1f, true, "Jog", 0.8f, true, "Run", 0.8f, true, "Fall", 1f, true,
		"Jump", 0.5f, false, "Skid", 1f, false, "SkidToIdle", 0.5f, false, "SkidToRun", 0.5f, false,
		"RunStopLeft", 1f, false, "RunStopRight", 1f, false, "WallCling", 1f, false, "Hang", 1f, true,
		"CrouchIdle", 2f, true, "CrouchIdleFast", 2f, true, "CrouchWalk", 1f, true, "CrouchWalkFast", 1f, true,
		"IdleToCrouch", 0.5f, false, "CrouchToIdle", 0.5f, false,
		"WalkInWater", 1f, true, "IdleInWater", 2f, true, "WalkSubmergedInWater", 1f, true, "IdleSubmergedInWater", 2f, true,
		"WeaponDraw", 1f, false, "WeaponAim", 1f, false, "WeaponShoot", 0.3f, false, "WeaponHide", 1f, false,
		"WeaponHideL", 1f, false, "Hide", 1f, false, "HideL", 1f, false, "Recharge", 1f, false,
		"Cover", 0.5f, false, "CoverEnterWithWeapon", 0.5f, false, "CoverAim", 1f, false, "CoverShoot", 0.3f, false,
		"CoverPopUp", 0.3f, false, "CoverPopDown", 0.3f, false, "CoverVault", 1f, false, "CoverVaultTakeDown", 2f, false,
		"VerticalCoverEnter", 1f, false, "VerticalCoverEnterLeft", 1f, false,
		"VerticalCoverPopUp", 0.5f, false, "VerticalCoverPopUpLeft", 0.5f, false,
		"HitBody1", 0.4f, false, "HitBody2", 0.4f, false, "HitHead1", 0.4f, false, "HitHead2", 0.4f, false,
		"DieFallBackward", 2f, false, "DieFallForward", 2f, false, "DieHeadShotFallBackward", 2f, false,
		"DieHeadShotFallForward", 2f, false, "CoverDie", 2f, false, "CoverDieHeadShot", 2f, false,
		"GetUpFromBack", 1.5f, false, "GetUpFromFront", 1.5f, false, "HitByGlitchBomb", 1.5f, false,
		"TakeDownBehind", 2f, false,
		// Samus waits for these two to pass their end by normalizedTime: they hold on, as clamped
		// clips do.
		"HangClimbLoose", 1f, true, "IntroStandUp", 3f, true,
		"PickUp", 1f, false, "PickUpCrouch", 1f, false, "PickUpCrouchMed", 1f, false, "PickUpHigh", 1f, false,
		"PickUpRobotArm", 1f, false, "UseRobotArm", 1f, false, "PushButton", 1f, false, "UseWiFi", 1f, false,
		"SwipeCardControlPanel", 2f, false, "Turn180", 0.5f, false, "TurnCW90", 0.5f, false, "TurnCCW90", 0.5f, false,
		"MotionSensorStartle", 1f, false, "EvaluatorStart", 1f, false, "EvaluatorHurt", 1f, false,
	};

	/// <summary>
	/// The player at the level's start position, facing right, with its camera rig.
	/// </summary>
	static partial void BuildPlayer()
	{
		// A root object left at the origin and tagged for lookup; the Samus root below is also
		// made at the origin, so the player begins on it.
		GameObject start = new GameObject("StartPosition");
		start.tag = "StartPosition";

		GameObject root = new GameObject("Samus");
		root.tag = "PlayerController";
		root.AddComponent<AudioSource>();
		CharacterController controller = root.AddComponent<CharacterController>();
		// Grounded from the start, so whatever reads the controller on the first frame sees the
		// player standing.
		controller.isGrounded = true;
		Samus samus = root.AddComponent<Samus>();
		// Tuned above the script's 5: a wall cling needs a speed over 5.
		samus.maxRunSpeed = 6f;
		Transform t = root.transform;

		GameObject model = Part("Model", t);
		// A yaw of 90 degrees turns the model's forward (local z) onto world +x, the facing right
		// of the summary; charTransform is this rotated child, myTransform the unrotated root.
		model.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
		Animation anim = model.AddComponent<Animation>();
		// Walks the flat table three entries at a time (name, length, loop), unboxing each with a
		// cast, so a wrong type or a length not divisible by three throws; at i = 0 it adds a
		// 2-second looping Idle.
		for (int i = 0; i < playerClips.Length; i += 3)
			anim.AddClip(Host.Clip((float)playerClips[i + 1], (bool)playerClips[i + 2]), (string)playerClips[i]);
		samus.anim = anim;
		samus.charTransform = model.transform;
		samus.myTransform = t;
		samus.controller = controller;

		// Part offsets are local x and y with z at 0; this chain puts the spine 0.3 above the
		// model origin, the neck at 0.9 and the chest at 0.6.
		Transform spine = Part("Spine", model.transform, 0f, 0.3f).transform;
		samus.spine = spine;
		Transform neck = Part("Neck", spine, 0f, 0.6f).transform;
		Part("Head", neck).tag = "PlayerHead";
		Part("Chest", spine, 0f, 0.3f).tag = "PlayerChest";
		samus.rArm = Part("RArm", spine, 0.3f, 0.4f).transform;
		samus.lArm = Part("LArm", spine, -0.3f, 0.4f).transform;
		// The right arm sits at 0.3 + 0.4 = 0.7 up, so the hand slot 0.5 below it ends 0.2 above
		// the model origin.
		samus.handSlot = Part("HandSlot", samus.rArm, 0f, -0.5f).transform;
		samus.theighSlot = Part("ThighSlot", model.transform, 0.2f, -0.4f).transform;

		// The weapon starts under the thigh slot, not the hand slot; its barrel, lamps and casters
		// are its children and follow whatever moves it.
		GameObject weapon = Part("Weapon", samus.theighSlot);
		samus.weapon = weapon.transform;
		samus.blasterRen = weapon.AddComponent<MeshRenderer>();
		samus.gunBarrel = Part("GunBarrel", weapon.transform).transform;
		samus.flashPoint = Part("FlashPoint", samus.gunBarrel).transform;
		samus.barrelLight = Lamp("BarrelLight", samus.gunBarrel, false);
		samus.barrelLightEnv = Lamp("BarrelLightEnv", samus.gunBarrel, false);
		// An inactive object keeps its components, but none runs or collides until it is
		// activated; the tag and BoxCollider below wait on that.
		samus.gunLightCone = Inactive(Part("GunLightCone", samus.gunBarrel));
		samus.flashlightColllider = Inactive(Part("FlashlightCollider", samus.gunBarrel));
		samus.flashlightColllider.tag = "Flashlight";
		samus.flashlightColllider.AddComponent<BoxCollider>();
		// Its up axis runs along the beam, where it looks for data points.
		samus.flashlightLineCaster = Inactive(Part("FlashlightLineCaster", samus.gunBarrel));
		// Rotating 90 degrees about x maps this object's up (local y) onto the barrel's forward
		// (local z).
		samus.flashlightLineCaster.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
		samus.flashlightLineCaster.AddComponent<FlashLightRaycast>();
		// These two hang off the root, not the barrel, so they do not follow the weapon.
		samus.rotatedGunBarrel = Part("RotatedGunBarrel", t).transform;
		samus.laserPoint = Part("LaserPoint", t).transform;
		samus.laser = Part("Laser", t).AddComponent<LineRenderer>();
		samus.laser.enabled = false;

		// Of the six lamps, this head light is the only one created switched on.
		samus.headLight = Lamp("HeadLight", neck, true);
		samus.gunSpotlight = Lamp("GunSpotlight", samus.gunBarrel, false);
		samus.gunSpotlightL = Lamp("GunSpotlightL", samus.gunBarrel, false);
		samus.gunSpotlightR = Lamp("GunSpotlightR", samus.gunBarrel, false);

		// The shield: the mesh that takes hits, and the one that shows a ripple.
		GameObject forceField = Part("ForceField", t);
		forceField.tag = "ForceField";
		forceField.AddComponent<BoxCollider>();
		forceField.AddComponent<ForceField>();
		// The collider, the ForceField script and forceFieldMesh share one object; the visible
		// shield is a separate skinned renderer, left disabled.
		samus.forceFieldMesh = forceField.AddComponent<MeshRenderer>();
		samus.visibleForceFieldMesh = Part("VisibleForceField", t).AddComponent<SkinnedMeshRenderer>();
		samus.visibleForceFieldMesh.enabled = false;
		samus.forceField = new Material((Shader)null);
		samus.myMat = new Material((Shader)null);
		samus.laserSightMat = new Material((Shader)null);

		// Probes: walls touch the level's geometry; cover and ledges are tagged.
		samus.wallColliderLeft = Probe("WallColliderLeft", t, -0.5f, 0.3f);
		samus.wallColliderRight = Probe("WallColliderRight", t, 0.5f, 0.3f);
		// Probe returns the BoxCollider, so the PlayerCollider added beside it on the same object
		// is fetched with GetComponent.
		samus.wallColliderLeftScript = samus.wallColliderLeft.GetComponent<PlayerCollider>();
		samus.wallColliderRightScript = samus.wallColliderRight.GetComponent<PlayerCollider>();
		// Only the wall probes get a collidingTag here; the cover and hang probes keep the
		// script's own value.
		samus.wallColliderLeftScript.collidingTag = "GroundCollider";
		samus.wallColliderRightScript.collidingTag = "GroundCollider";
		// Probes sit under the unrotated root: walls at ±0.5 and 0.3 up, cover at ±0.6 and 0.5
		// down, ledges at ±0.5 and 1.3 up.
		samus.coverColliderLeft = Probe("CoverColliderLeft", t, -0.6f, -0.5f);
		samus.coverColliderRight = Probe("CoverColliderRight", t, 0.6f, -0.5f);
		samus.hangColliderLeft = Probe("HangColliderLeft", t, -0.5f, 1.3f);
		samus.hangColliderRight = Probe("HangColliderRight", t, 0.5f, 1.3f);
		samus.hitColliderHead = HitBox("HitColliderHead", neck, samus, HitCollider.HitBoxType.head);
		samus.hitColliderBody = HitBox("HitColliderBody", spine, samus, HitCollider.HitBoxType.body);

		samus.gunAudioSource = Part("GunAudioSource", samus.gunBarrel);
		samus.gunAudioSource.AddComponent<AudioSource>();
		samus.footStepSource = Part("FootStepSource", t, 0f, -1f);
		samus.footStepSource.AddComponent<AudioSource>();
		samus.glitchParticle = Part("GlitchParticle", t).AddComponent<ParticleSystem>();
		samus.splashParticle = Part("SplashParticle", t).AddComponent<ParticleSystem>();

		// What Samus instantiates, kept off as a scene keeps prefab references.
		GameObject effects = Inactive(Part("Effects", t));
		// Children of the inactive holder are active themselves but inactive in the hierarchy, so
		// their particles stay still; a copy instantiated at the root keeps its own active flag
		// and runs.
		samus.muzzleFlash = Effect("MuzzleFlash", effects);
		samus.shieldShatter = Effect("ShieldShatter", effects);
		samus.gunImpactEffect_Rock = Effect("GunImpactRock", effects);
		samus.gunImpactEffect_Sparks = Effect("GunImpactSparks", effects);
		samus.acidImpactEffect = Effect("AcidImpact", effects);
		samus.headExplodeEffect = Effect("HeadExplode", effects);

		// BuildLevel builds the interface, and its FadeInOut, before the player, so one is found
		// here; with none, fadeScript stays unset.
		FadeInOut[] fades = Object.FindObjectsOfType<FadeInOut>();
		if (fades.Length > 0) samus.fadeScript = fades[0];

		// The rig starts behind the player; Samus detaches it in Awake.
		GameObject cameras = Part("Cameras", t, 0f, 1.5f);
		// Replaces Part's position with 1.5 up and 12 along -z; the model faces +x, so a camera at
		// default rotation looks along +z at the player from the side.
		cameras.transform.localPosition = new Vector3(0f, 1.5f, -12f);
		cameras.AddComponent<PlayerCameraController>();
		samus.cameras = cameras.transform;
		// MainCamera tags this child MainCamera, so Camera.main in BuildLevel finds it and adds
		// the Ascii effect there.
		GameObject mainCamera = MainCamera(cameras.transform);
		mainCamera.AddComponent<CameraShake>();
		mainCamera.AddComponent<GlitchScreenEffect>();
		mainCamera.AddComponent<CC_FastVignette>();
		mainCamera.AddComponent<FastBloom>();
		mainCamera.AddComponent<ApplyBrightness>();
		mainCamera.AddComponent<LetterBox>();
		GameObject camoCamera = Inactive(Part("CamoCamera", cameras.transform));
		camoCamera.AddComponent<Camera>();
		samus.camoCamera = camoCamera;

		new GameObject("MouseCursor").AddComponent<PCMouseCursor>();
	}

	/// <summary>
	/// Makes a named child at local (x, y, 0); with a null parent, as MainCamera passes by default,
	/// it stays at the root and the position is in world space.
	/// </summary>
	static GameObject Part(string name, Transform parent, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Disables only the Light component, leaving the object active, so the lamp is switched by its
	/// enabled flag alone.
	/// </summary>
	static Light Lamp(string name, Transform parent, bool on)
	{
		Light light = Part(name, parent).AddComponent<Light>();
		light.enabled = on;
		return light;
	}

	static Collider Probe(string name, Transform parent, float x, float y)
	{
		GameObject go = Part(name, parent, x, y);
		// On the engine's Ignore Raycast layer, which the game's rays leave out.
		go.layer = 2;
		go.AddComponent<PlayerCollider>();
		return go.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Like Probe, returns the BoxCollider; the HitCollider beside it holds the owner script and
	/// whether the box is head or body.
	/// </summary>
	static Collider HitBox(string name, Transform parent, MonoBehaviour owner, HitCollider.HitBoxType type)
	{
		GameObject go = Part(name, parent);
		go.tag = "Player";
		go.layer = 8;
		HitCollider hit = go.AddComponent<HitCollider>();
		hit.parentScript = owner;
		hit.hitBoxType = type;
		return go.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Adds a ParticleSystem under the holder; while the holder is inactive, as Effects is, the
	/// system stays still.
	/// </summary>
	static GameObject Effect(string name, GameObject holder)
	{
		GameObject go = Part(name, holder.transform);
		go.AddComponent<ParticleSystem>();
		return go;
	}
}
