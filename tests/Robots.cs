using UnityEngine;

/// <summary>
/// Objects built as the game's scenes and prefabs hold them, shared by the tests of the player and of
/// the levels: plain objects, hidden ones, animations, boxes and the cover crate, the rat with the
/// weapon, and the soldier robot.
/// </summary>
public static class Robots
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// An object that the scene keeps switched off until a script shows it.
	/// </summary>
	public static GameObject Hidden(string name, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// An animation with one-second clips of these names.
	/// </summary>
	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string clip in clips)
			anim.AddClip(Host.Clip(1f, false), clip);
		return anim;
	}

	public static Collider Box(string name, string tag, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0f);
		return go.AddComponent<BoxCollider>();
	}

	public static CoverSlotHolder Crate(float x)
	{
		Collider box = Box("Crate", "Cover", x, 0f);
		return box.gameObject.AddComponent<CoverSlotHolder>();
	}

	/// <summary>
	/// The rat with the weapon stuck on it: the weapon knows the rat and its renderer, and plays
	/// its effects where it sits.
	/// </summary>
	public static BlasterPickup RatWithBlaster(GameObject ratObject, GameObject blasterObject)
	{
		Rat rat = ratObject.AddComponent<Rat>();
		rat.anim = Anim(ratObject, "Die");
		BlasterPickup blaster = blasterObject.AddComponent<BlasterPickup>();
		blaster.rat = rat;
		blaster.ratRenderer = ratObject.AddComponent<SkinnedMeshRenderer>();
		blaster.gunRenderer = blasterObject.AddComponent<MeshRenderer>();
		blaster.myLight = blasterObject.AddComponent<Light>();
		blaster.particlePos = blaster.bloodPos = blaster.bloodMistPos = blaster.transform;
		return blaster;
	}

	// The clips a soldier robot plays.
	static readonly string[] robotClips =
	{
		"Idle", "Walk", "Run", "CrouchWalkFast", "Cover", "CoverAim", "CoverPopUp", "CoverPopDown", "CoverVault",
		"CoverDie", "CoverDieHeadShot", "DieFallBackward", "DieFallForward", "DieHeadShotFallBackward",
		"DieHeadShotFallForward", "HitBody1", "HitBody2", "HitHead1", "HitHead2", "TakenDownBack", "TakenDownBehind",
		"VerticalCoverEnter", "VerticalCoverEnterLeft", "VerticalCoverPopUp", "VerticalCoverPopUpLeft",
		"WeaponAim", "WeaponDraw", "WeaponHide", "WeaponHideL", "WeaponShoot", "LookForLostTarget",
	};

	/// <summary>
	/// A soldier robot facing left at x, y, with its model, hit boxes, cover probes and gun, as the
	/// robot prefab holds it: the script sits on a child of the prefab's root. T is the robot's
	/// script.
	/// </summary>
	public static T Robot<T>(string name, Transform parent, float x, float y = 0f) where T : EnemyBipedAI
	{
		GameObject root = Obj("Robot", Obj(name, parent, x, y).transform);
		T robot = root.AddComponent<T>();
		robot.controller = root.AddComponent<CharacterController>();
		robot.controller.isGrounded = true;
		robot.myTransform = root.transform;
		robot.waypoints = new Transform[0];
		robot.friends = new GameObject[0];
		robot.musicFriends = new GameObject[0];
		robot.myRend = new Renderer[0];

		GameObject model = Obj("Model", root.transform);
		model.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
		robot.anim = Anim(model, robotClips);
		robot.charTransform = model.transform;
		robot.checkVisibilityRenderer = model.AddComponent<SkinnedMeshRenderer>();
		robot.spine = Obj("Spine", model.transform, 0f, 1f).transform;
		robot.lArm = Obj("LArm", robot.spine).transform;
		robot.rArm = Obj("RArm", robot.spine).transform;
		robot.myChest = robot.spine;
		robot.myHead = Obj("Head", robot.spine, 0f, 0.6f).transform;
		robot.raycastOrigin = robot.myHead;
		robot.handSlot = Obj("HandSlot", robot.rArm).transform;
		robot.theighSlot = Obj("ThighSlot", model.transform).transform;
		robot.weapon = Obj("Weapon", robot.handSlot).transform;
		robot.gunBarrel = Obj("GunBarrel", robot.weapon).transform;
		robot.flashPoint = Obj("FlashPoint", robot.gunBarrel).transform;
		robot.rotatedGunBarrel = Obj("RotatedGunBarrel", root.transform).transform;
		robot.barrelLight = Obj("BarrelLight", robot.gunBarrel).AddComponent<Light>();
		robot.barrelLightEnv = Obj("BarrelLightEnv", robot.gunBarrel).AddComponent<Light>();
		robot.hitColliderHead = HitBox("HitColliderHead", robot.myHead, robot, HitCollider.HitBoxType.head);
		robot.hitColliderBody = HitBox("HitColliderBody", robot.spine, robot, HitCollider.HitBoxType.body);
		robot.coverColliderLeft = Obj("CoverColliderLeft", root.transform, -0.6f).AddComponent<BoxCollider>();
		robot.coverColliderLeft.gameObject.AddComponent<PlayerCollider>();
		robot.coverColliderRight = Obj("CoverColliderRight", root.transform, 0.6f).AddComponent<BoxCollider>();
		robot.coverColliderRight.gameObject.AddComponent<PlayerCollider>();
		GameObject effects = Hidden("Effects", root.transform);
		robot.muzzleFlash = Obj("MuzzleFlash", effects.transform);
		robot.muzzleFlash.AddComponent<ParticleSystem>();
		robot.gunImpactEffect_Rock = Obj("GunImpactRock", effects.transform);
		robot.gunImpactEffect_Sparks = Obj("GunImpactSparks", effects.transform);
		robot.gunImpactEffect_Shield = Obj("GunImpactShield", effects.transform);
		robot.headExplodeParticle = Obj("HeadExplode", effects.transform);
		return robot;
	}

	static Collider HitBox(string name, Transform parent, MonoBehaviour owner, HitCollider.HitBoxType type)
	{
		GameObject go = Obj(name, parent);
		go.tag = "Enemy";
		HitCollider hit = go.AddComponent<HitCollider>();
		hit.parentScript = owner;
		hit.hitBoxType = type;
		return go.AddComponent<BoxCollider>();
	}
}
