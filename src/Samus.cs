/*
 * Runs the player character as a per-frame state machine. Update reads input, calls one handler
 * chosen by the static `state`, then does shared bookkeeping: ammo refill, kill streaks, switching
 * between gamepad and keyboard, shield and health regeneration, and pinning z to 0. Handlers set
 * currentSpeed and verticalVelocity and push them through MoveController into the
 * CharacterController, then change state by assigning `state`, so the new handler runs on the next
 * frame. Drawing and holstering the weapon take several frames, tracked by weaponDrawState and
 * drawingWeapon, and the active handler advances them each frame. Hit methods take shield energy
 * first and then health, and death, scripted walks and intro sequences run as coroutines while
 * state is NIS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Samus : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the player that woke most recently; other scripts reach
    /// the player through it.
    /// </summary>
    public static Samus instance;
    /// <summary>
    /// Static facing flag. SetOrientationToLeft and SetOrientationToRight keep it in step,
    /// EnterRightCover and EnterLeftCover force it, and SaveManager_Save stores it. Awake resets it
    /// to false.
    /// </summary>
    public static bool facingLeft;
    /// <summary>
    /// EnableController and DisableController raise these each time the CharacterController is
    /// switched. OnLevelWasLoaded clears both, so listeners registered in a previous scene are
    /// dropped.
    /// </summary>
    public static Delegates.VoidDelegate OnControllerEnabled;
    public static Delegates.VoidDelegate OnControllerDisabled;
    /// <summary>
    /// Last ground surface the controller touched. OnControllerColliderHit compares against it so
    /// the audio Surface switch is sent only when the surface changes.
    /// </summary>
    public FootstepCollisionSwitcher.FootstepCollisionType footstepType;
    /// <summary>
    /// When ticked in the Inspector, Awake runs the wake-up setup as if wakingUp were true. Awake
    /// then leaves this flag set.
    /// </summary>
    public bool wakeUpOverride;
    /// <summary>
    /// Static, so it outlives a scene load. Awake consumes it by setting it false, and Dead clears
    /// it before reloading a save.
    /// </summary>
    public static bool wakingUp;
    public Transform wakingUpPos;
    /// <summary>
    /// State captured by CheckForEnterRechargeState. Recharging restores it once ammo is back to 5.
    /// </summary>
    private State rechargeState;
    public RenderTexture renderTex;
    /// <summary>
    /// Public copy of the static state, refreshed at the top of every Update. Public instance
    /// fields appear in the Unity Inspector; static ones do not.
    /// </summary>
    public State stateReadout;
    public ParticleSystem glitchParticle;
    public Material forceField;
    public MeshRenderer forceFieldMesh;
    public SkinnedMeshRenderer visibleForceFieldMesh;
    private Transform forceFieldTransform;
    public Transform laserPoint;
    public LineRenderer laser;
    public Animation anim;
    public Transform charTransform;
    public Transform myTransform;
    public Collider wallColliderLeft;
    public Collider wallColliderRight;
    public PlayerCollider wallColliderLeftScript;
    public PlayerCollider wallColliderRightScript;
    public Collider coverColliderLeft;
    public Collider coverColliderRight;
    private PlayerCollider coverColliderLeftScript;
    private PlayerCollider coverColliderRightScript;
    private CoverSlotHolder currentCoverSlotHolder;
    public Collider hangColliderLeft;
    public Collider hangColliderRight;
    private PlayerCollider hangColliderLeftScript;
    private PlayerCollider hangColliderRightScript;
    public Collider hitColliderHead;
    public Collider hitColliderBody;
    public GameObject camoCamera;
    public Light headLight;
    public Light gunSpotlight;
    public Light gunSpotlightL;
    public Light gunSpotlightR;
    public GameObject flashlightColllider;
    public GameObject flashlightLineCaster;
    public Transform gunLightSlot;
    public GameObject gunLightCone;
    public GameObject muzzleFlash;
    /// <summary>
    /// Latest muzzle-flash instance from FireWeapon. It is parented to flashPoint so it follows the
    /// barrel while its particles play.
    /// </summary>
    private GameObject spawnedMuzzleFlash;
    public GameObject shieldShatter;
    public Material myMat;
    public Renderer blasterRen;
    /// <summary>
    /// Reading Renderer.material gives this renderer its own material instance. Writes to
    /// _lightIntensity and _Camo through blasterMat therefore only change this blaster.
    /// </summary>
    private Material blasterMat;
    public Material laserSightMat;
    public FadeInOut fadeScript;
    public Transform neck;
    public Transform spine;
    public Transform rArm;
    public Transform lArm;
    public Transform weapon;
    public Transform gunBarrel;
    public Transform flashPoint;
    public Transform spotPointR;
    public Transform spotPointL;
    public Light barrelLight;
    public Light barrelLightEnv;
    public Transform rotatedGunBarrel;
    public Transform handSlot;
    public Transform theighSlot;
    /// <summary>
    /// weaponDrawn is the goal and flips at once in DrawWeapon or HolsterWeapon. drawingWeapon
    /// (next field) stays true while the multi-frame transition runs. Until it clears, most
    /// handlers call DrawWeaponLogic or HolsterWeaponLogic instead of their normal weapon logic.
    /// </summary>
    private bool weaponDrawn;
    private bool drawingWeapon;
    public CharacterController controller;
    private float horizontalJoystickInput;
    /// <summary>
    /// Time spent with no horizontal input, added up in HandleWalkInputsAndGetCurrentSpeed. Any key
    /// or stick input resets it; after 0.2 s the run is ended.
    /// </summary>
    private float stopRunningClock;
    private float wallContactTime;
    public ParticleSystem splashParticle;
    /// <summary>
    /// Set by StartSplashing and cleared by StopSplashing. Walk reads it to time splash sounds on
    /// the water clip instead of footsteps on the walk clip.
    /// </summary>
    private bool shouldSplashWater;
    private float waterSurfacePos;
    /// <summary>
    /// Set by PlayerEnteredWater and cleared by PlayerExitedWater. Walk uses it to enter the water
    /// states, and WalkInWater uses it to leave them.
    /// </summary>
    private bool isInWater;
    /// <summary>
    /// Set by PlayerSubmergedInWater. Walk and SwitchStateToIdle read it to choose the submerged
    /// walk and idle states over the shallow-water ones.
    /// </summary>
    public bool submerged;
    private Vector3 platPos;
    private Ray platray;
    private RaycastHit platHit;
    /// <summary>
    /// Signed horizontal speed in units per second, positive to the right. MoveController
    /// multiplies it by Time.deltaTime.
    /// </summary>
    public float currentSpeed;
    public bool sprinting;
    /// <summary>
    /// In charge-fire mode this is set when a charged shot goes off and cleared only when fire is
    /// released, so one hold fires one shot.
    /// </summary>
    public bool firingWeapon;
    /// <summary>
    /// Enemy x passed to StabMeThenBro. SilentKilling slides the player to 0.75 units behind it.
    /// </summary>
    private float takeDownEnemyXPosition;
    private bool takeDownFrontal;
    private bool running;
    public bool crouching;
    /// <summary>
    /// Time.time of the last jump or wall jump. It opens the ledge-grab delay and the hold-to-rise
    /// window in Airborne. HitByPounce reuses it to time the knockdown before PounceHit plays the
    /// get-up clip.
    /// </summary>
    private float jumpTime;
    /// <summary>
    /// Vertical speed in units per second fed into MoveController. Grounded states pin it to
    /// gravity; Airborne integrates it.
    /// </summary>
    private float verticalVelocity;
    /// <summary>
    /// Set the first time the controller reports a ceiling hit during a jump. It zeroes upward
    /// speed and ends the hold-to-rise window. Landing and WallJump clear it.
    /// </summary>
    private bool headBump;
    private Vector3 offsetAmount;
    private AnimationState weaponDrawAnim;
    private AnimationState weaponAimAnim;
    private AnimationState weaponShootAnim;
    /// <summary>
    /// Points at one of the four hide clips (Hide, HideL, WeaponHide, WeaponHideL), chosen by
    /// facing and weapon before EnterHideState. Hiding scrubs its normalizedTime by hand, because
    /// Awake gives these clips speed 0.
    /// </summary>
    private AnimationState hideAnim;
    private AnimationState coverAimAnim;
    private AnimationState rechargeAnim;
    /// <summary>
    /// Float counter that climbs from the current ammo toward 5. Recharging writes its floor back
    /// into ammo, so rounds appear one at a time.
    /// </summary>
    private float rechargeTimer;
    private float weaponDrawTime;
    /// <summary>
    /// Step of the draw/holster sequence. Drawing goes 1 then 2 then 3, where 3 means blending into
    /// aim. Holstering starts at 3 and drops to 2 once the weapon is back on the thigh.
    /// WalkToTargetAndCallBack and its variants holster only when this is 3.
    /// </summary>
    private int weaponDrawState;
    private string stopAnim;
    /// <summary>
    /// Fall clip chosen by HitByPounce. PounceHit reads it to pick the matching get-up clip.
    /// </summary>
    private string tackleAnimName;
    private AnimationState hitHeadFrontAnim1;
    private AnimationState hitHeadFrontAnim2;
    private AnimationState hitHeadBackAnim1;
    private AnimationState hitHeadBackAnim2;
    private AnimationState hitBodyFrontAnim1;
    private AnimationState hitBodyFrontAnim2;
    private AnimationState hitBodyBackAnim1;
    private AnimationState hitBodyBackAnim2;
    public GameObject gunImpactEffect_Rock;
    public GameObject gunImpactEffect_Sparks;
    public GameObject gunImpactEffect_Shield;
    public GameObject acidImpactEffect;
    public GameObject headExplodeEffect;
    /// <summary>
    /// Ledge offset and ledge collider position recorded by GrabEdgeWithOffset. Hanging slides
    /// toward their sum, and HangClimbing places the player relative to the collider position.
    /// </summary>
    private Vector3 hangOffsetToUse;
    private Vector3 hangColliderPosition;
    public Transform cameras;
    private PlayerCameraController cameraScript;
    /// <summary>
    /// Camera rig position captured in Awake after the rig is unparented, and recaptured on a ledge
    /// grab. MoveCameraAfterHangDrop eases the rig back to it.
    /// </summary>
    public Vector3 properCameraLocation;
    private Vector3 storedCameraPosition;
    private Vector3 offsetCameraPosition;
    /// <summary>
    /// One timestamp shared by the fire cooldown in FireWeapon, the ammo refill in Update and the
    /// takedown timing. A takedown therefore also restarts the cooldown and the refill clock.
    /// </summary>
    private float shotTimer;
    private float netEnergyLoss;
    /// <summary>
    /// Charge level of the charge-fire mode. Holding fire adds 2 per second and fires at 1, so a
    /// shot leaves after about 0.5 s. Released, it drains at 1 per second, and each change is shown
    /// through the blaster's _lightIntensity.
    /// </summary>
    private float weaponCharge;
    /// <summary>
    /// Damage amount each hit method stores just before calling TakeDamage, which scales it by
    /// headShot and shield state.
    /// </summary>
    private float damageTaken;
    /// <summary>
    /// Set by each hit method. TakeDamage and TakeMushroomDamage weigh damage by it, and the death
    /// triggers pick headshot clips from it.
    /// </summary>
    private bool headShot;
    private string damageAnimationString;
    /// <summary>
    /// True from BreakShields or DisableShields until ReApplyShields or ReApplyShieldsNoSound.
    /// While true, damage goes to health and Update stops regenerating energy and health.
    /// </summary>
    private bool shieldBroken;
    /// <summary>
    /// Time of the last hit. Update reapplies broken shields once shieldRechargeTime has passed
    /// since this moment.
    /// </summary>
    private float lastTimeDamageWasTaken;
    /// <summary>
    /// Noise level from 0 to 1. EmitWeaponSound holds it at 1 for 0.5 s after each shot.
    /// DetermineEmittedSound derives it from speed.
    /// </summary>
    public float emittedSound;
    /// <summary>
    /// Set by TransferToNIS. Idle and IdleSubmerged switch to State.NIS when they see it, and most
    /// input checks ignore movement while it is set.
    /// </summary>
    public bool transferToNIS;
    public Texture2D scanLines;
    /// <summary>
    /// Moved between 0 and 1 by SwitchingOnScan and SwitchingOffScan at 80 per second, so the
    /// switch finishes within a frame or two.
    /// </summary>
    private float heightMod;
    public AudioClip scanActivateSound;
    public AudioClip switchOnSound;
    public AudioClip flashlightClickSound;
    public GameObject gunAudioSource;
    public AudioClip gunErrorSound;
    public AudioClip gunFireSound;
    public AudioClip gunHitSound1;
    public AudioClip gunHitSound2;
    public AudioClip cloakSound;
    public AudioClip decloakSound;
    public AudioClip forceFieldHitSound;
    public AudioClip forceFieldBreakSound;
    public AudioClip forceFieldRechargeSound;
    public FlickerGlow flicker;
    public ScanMode scanMode;
    public GameObject footStepSource;
    /// <summary>
    /// Set to 1 by DialogueEnd once the wake-up conversations finish.
    /// </summary>
    public int controlsTutorialState;
    /// <summary>
    /// Set on entering vertical cover so a stick still held from the approach does not exit cover
    /// at once. The cover handlers clear it when the stick returns inside 0.5.
    /// </summary>
    private bool coverKillJoystick;
    /// <summary>
    /// Time the status key was pressed. EnterInGameMenu waits 0.7 s past it before opening the
    /// menu.
    /// </summary>
    private float pauseTimer;
    /// <summary>
    /// Makes the cloak and decloak sounds in Hiding fire once per crossing of the 0.9 point, not
    /// every frame.
    /// </summary>
    private bool camoSoundPlayed;
    private GameObject particleTakeDownLeft;
    private GameObject particleTakeDownRight;
    private GameObject particleTakeDownGround;
    /// <summary>
    /// Makes the takedown particle and the shield and health refill happen once per takedown.
    /// </summary>
    private bool spawnedTakeDownParticle;
    /// <summary>
    /// Recent-kill count. Update resets it 2 s after killTimer, and grants an achievement and
    /// resets it when it reaches 6 first.
    /// </summary>
    public int killCounter;
    public float killTimer;
    /// <summary>
    /// True from HitByPounce until PounceHit starts the get-up clip one second later.
    /// </summary>
    private bool knockedOverByDroid;
    /// <summary>
    /// While true, OnGUI draws savingString. _ShowSaveText sets and clears it.
    /// </summary>
    private bool saving;
    private string savingString;
    /// <summary>
    /// Jump checks this; PlayerEnteredWater clears it and PlayerExitedWater sets it again.
    /// </summary>
    public bool canJump = true;
    /// <summary>
    /// CheckForCoverEntryWhileWalking only claims low cover while this is true.
    /// </summary>
    public bool canCover = true;
    /// <summary>
    /// Acceleration used only in water. On land, HandleWalkInputsAndGetCurrentSpeed uses
    /// runAccelSpeed. At 5 per second, reaching maxWaterWalkSpeed 1.3 from rest takes about 0.26 s.
    /// </summary>
    private float walkAccelSpeed = 5f;
    public float maxWalkSpeed = 3f;
    public float maxWaterWalkSpeed = 1.3f;
    private Vector3 splashPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// At 20 per second, going from rest to maxRunSpeed 5 takes 0.25 s, and reversing from +5 to -5
    /// takes 0.5 s.
    /// </summary>
    private float runAccelSpeed = 20f;
    public float maxRunSpeed = 5f;
    /// <summary>
    /// SlowDown triples this, so released input decelerates at 60 per second: from 3 to rest in
    /// 0.05 s.
    /// </summary>
    private float slowDownSpeed = 20f;
    /// <summary>
    /// Speed Skidding gives the player when input is held as the skid clip ends, in the direction
    /// of that input.
    /// </summary>
    private float skidReboundSpeed = 6f;
    /// <summary>
    /// Crouched target speeds. Without the weapon the crouch walk targets 5, the same as a run;
    /// with it, 3.5.
    /// </summary>
    private float maxCrouchWalkSpeed = 5f;
    private float maxCrouchWithWeaponSpeed = 3.5f;
    /// <summary>
    /// Initial upward speed of a jump. Airborne keeps it at this value while jump is held during
    /// the first 0.2 s.
    /// </summary>
    private float jumpPower = 7f;
    /// <summary>
    /// Upward speed WallJump applies.
    /// </summary>
    private float wallJumpPower = 20f;
    /// <summary>
    /// Air control: each second of held direction changes currentSpeed by up to 15, clamped to
    /// ±maxRunSpeed.
    /// </summary>
    private float airTurnSpeed = 15f;
    /// <summary>
    /// Grounded handlers use this as a constant downward velocity. Airborne doubles it into an
    /// acceleration of -30 per second squared.
    /// </summary>
    private float gravity = -15f;
    private bool canWallJump = true;
    /// <summary>
    /// Orientation is tested by exact equality of charTransform.localEulerAngles with these two
    /// vectors, so the facing setters must always write them exactly.
    /// </summary>
    private Vector3 rightRotation = new Vector3(0f, 90f, 0f);
    private Vector3 leftRotation = new Vector3(0f, 270f, 0f);
    private Vector3 zeroVector3 = new Vector3(0f, 0f, 0f);
    private Vector3 oneVector3 = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// EnterRightCover stops 1.05 left of the cover collider. EnterLeftCover stops 0.7 right of it,
    /// because subtracting -0.7 adds.
    /// </summary>
    private Vector3 coverLeftOffset = new Vector3(-0.7f, 0f, 0f);
    private Vector3 coverRightOffset = new Vector3(1.05f, 0f, 0f);
    /// <summary>
    /// Right vertical cover stops 0.9 left of the cover collider; left vertical cover stops 0.55
    /// right of it.
    /// </summary>
    private float verticalCoverLeftOffset = -0.55f;
    private float verticalCoverRightOffset = 0.9f;
    /// <summary>
    /// GrabEdgeWithOffset hangs the player origin 1.4 below the ledge collider on either side.
    /// </summary>
    private Vector3 hangLeftOffset = new Vector3(0f, -1.4f, 0f);
    private Vector3 hangRightOffset = new Vector3(0f, -1.4f, 0f);
    /// <summary>
    /// Health below the shield. It is only reduced while shieldBroken is true, apart from
    /// Recharging. At 0 the death sequences start.
    /// </summary>
    public float health = 2f;
    /// <summary>
    /// Awake overwrites this with the Inspector's health. Regeneration and takedown refills aim
    /// back at that value.
    /// </summary>
    public float healthOnStart = 2f;
    /// <summary>
    /// Shield energy. TakeDamage breaks the shield when it reaches 0. Awake copies the Inspector
    /// value into energyOnStart as the maximum.
    /// </summary>
    public float energy = 1f;
    public float energyOnStart = 1f;
    /// <summary>
    /// Shots available, at most 5. Update refills one every 12 s, and Recharging refills faster at
    /// a health cost.
    /// </summary>
    public int ammo = 5;
    /// <summary>
    /// Weapon-light preference. EnableWeaponLight shows the flashlight when true and the laser
    /// sight when false. ToggleFlashLight and the ManuallySet methods flip it.
    /// </summary>
    private bool flashlight = true;
    /// <summary>
    /// First element of the payload FireWeapon sends with BlasterHit.
    /// </summary>
    private float blasterDamage = 0.5f;
    /// <summary>
    /// Last aim position written to the aim clip's normalizedTime. With no aim input it drifts back
    /// to 0.48 when idle or 0.45 when walking.
    /// </summary>
    private float aimAmount = 0.5f;
    /// <summary>
    /// Minimum gap between shots that FireWeapon enforces through shotTimer, and the dim period of
    /// PowerCycleGun.
    /// </summary>
    private float timeBetweenShots = 0.4f;
    /// <summary>
    /// Multiplies Update's regeneration rate for energy and health.
    /// </summary>
    public float shieldRechargeSpeed = 1f;
    /// <summary>
    /// Seconds without damage before Update reapplies a broken shield.
    /// </summary>
    public float shieldRechargeTime = 5f;
    /// <summary>
    /// Playback speed of the HitByGlitchBomb clip in Stunned; higher values end the stun sooner.
    /// </summary>
    public float stunMultiplier = 1f;
    /// <summary>
    /// Each entry is {height, center y} for the CharacterController. Standing: bottom at 0 − 2.1/2
    /// = −1.05. Crouching: bottom at −0.53 − 1.01/2 = −1.035. The feet stay at almost the same
    /// height when the capsule shrinks.
    /// </summary>
    private float[] controllerStandardSize = new float[] { 2.1f, 0f };
    private float[] controllerCrouchSize = new float[] { 1.01f, -0.53f };
    public int footstep = 1;
    /// <summary>
    /// Local position and scale of the force-field mesh for standing, crouching in cover, aiming
    /// from cover and vertical cover. Entering and leaving cover and crouch switches between these.
    /// </summary>
    private Vector3 forceFieldPositionStand = new Vector3(0.164f, -0.0501f, 0f);
    private Vector3 forceFieldPositionCrouch = new Vector3(0.164f, -0.73f, -0.167f);
    private Vector3 forceFieldPositionCrouchAim = new Vector3(0.164f, -0.35f, 0f);
    private Vector3 forceFieldPositionVerticalCover = new Vector3(0.164f, -0.0501f, 2f);
    private Vector3 forceFieldScaleStand = new Vector3(1.325f, 2.5516f, 1.607f);
    private Vector3 forceFieldScaleCrouch = new Vector3(1.07f, 0.96f, 1.09f);
    private Vector3 forceFieldScaleCrouchAim = new Vector3(1.5f, 1.9f, 1.607f);
    /// <summary>
    /// Parks the laser dot 1000 units away on z whenever no dot should show.
    /// </summary>
    private Vector3 laserBanishmentPosition = new Vector3(0f, 0f, 1000f);
    /// <summary>
    /// Starts 5 s in the past, so the leave-cover lockouts (1 s for camo, 2 s for re-entering
    /// cover) do not block anything at level start.
    /// </summary>
    private float leaveCoverTimer = -5f;

    /// <summary>
    /// Static, so other scripts can read and set the player state. Update runs the handler for
    /// whatever value it holds at the start of the frame.
    /// </summary>
    public static State state = State.Idle;

    private void OnLevelWasLoaded(int level)
    {
        // Static delegates outlive the scene, so subscribers from the unloaded level are dropped
        // here.
        OnControllerEnabled = null;
        OnControllerDisabled = null;
    }

    private void Awake()
    {
        // Takedown effect prefabs are loaded from Resources by name. SilentKilling and
        // CoverVaultingTakeDown instantiate them.
        particleTakeDownLeft = Resources.Load("ParticleTakeDownLeft") as GameObject;
        particleTakeDownRight = Resources.Load("ParticleTakeDownRight") as GameObject;
        particleTakeDownGround = Resources.Load("ParticleTakeDownGround") as GameObject;

        blasterMat = blasterRen.material;

        // Hides the operating-system cursor for play.
        Screen.showCursor = false;

        // Resets the static facing and state, which would otherwise carry over from the previous
        // scene.
        facingLeft = false;
        state = State.Idle;

        forceFieldTransform = forceFieldMesh.transform;

        // Captures the Inspector values as maxima. Regeneration, takedown refills and
        // ReApplyShields aim at these.
        energyOnStart = energy;
        healthOnStart = health;

        // A modulator of 0 keeps the force-field ripple off until a hit raises it.
        forceField.SetFloat("_Modulator", 0f);

        // In any level this fades in from black and moves the player to the StartPosition object.
        // Only in Level1 does the state become WakingUp, which starts the intro further down.
        if(wakingUp || wakeUpOverride)
        {
            if(Application.loadedLevelName == "Level1")
                state = State.WakingUp;

            fadeScript.startOn = true;
            wakingUp = false;
            // wakeUpOverride is left true, while the static flag is consumed.
            wakeUpOverride = true;
            transform.position = GameObject.FindGameObjectWithTag("StartPosition").transform.position;
        }

        laser.SetWidth(0.04f, 0.04f);

        myMat.SetColor("_Ambient", new Color(12f/1000f, 24f/1000f, 31f/1000f, 1f));
        laserSightMat.SetColor("_TintColor", new Color(2, 2, 2, 0.18823f));

        Inputs.Init();

        // Publishes this player before the camera setup so other objects can find it.
        instance = this;
        // Unparents the camera rig so it stops inheriting the player's transform. Without a
        // parent, localPosition equals world position, so properCameraLocation records the rig's
        // world position.
        cameras.parent = null;
        properCameraLocation = cameras.localPosition;
        cameraScript = cameras.GetComponent<PlayerCameraController>();

        myTransform = transform;

        controller = GetComponent<CharacterController>();

        // Keeps the CharacterController from colliding with the player's own cover and hit
        // colliders. LeaveHideStateSettings repeats these calls.
        Physics.IgnoreCollision(controller, coverColliderLeft);
        Physics.IgnoreCollision(controller, coverColliderRight);
        Physics.IgnoreCollision(controller, hitColliderBody);
        Physics.IgnoreCollision(controller, hitColliderHead);

        coverColliderLeftScript = coverColliderLeft.GetComponent<PlayerCollider>();
        coverColliderRightScript = coverColliderRight.GetComponent<PlayerCollider>();

        hangColliderLeftScript = hangColliderLeft.GetComponent<PlayerCollider>();
        hangColliderRightScript = hangColliderRight.GetComponent<PlayerCollider>();

        // Draw and aim clips run on layer 2 and affect only the spine chain, so upper-body weapon
        // poses blend over the leg clips on lower layers.
        weaponDrawAnim = anim["WeaponDraw"];
        weaponDrawAnim.layer = 2;
        weaponDrawAnim.AddMixingTransform(spine);

        weaponAimAnim = anim["WeaponAim"];
        weaponAimAnim.layer = 2;
        weaponAimAnim.AddMixingTransform(spine);
        // Speed 0 freezes the aim clip. Its normalizedTime is set by hand each frame to aim up or
        // down.
        weaponAimAnim.speed = 0;

        coverAimAnim = anim["CoverAim"];
        coverAimAnim.layer = 3;
        coverAimAnim.AddMixingTransform(spine);

        // Additive on layer 3 and limited to both arms, so the recoil adds onto whatever aim pose
        // is active.
        weaponShootAnim = anim["WeaponShoot"];
        weaponShootAnim.layer = 3;
        weaponShootAnim.blendMode = AnimationBlendMode.Additive;
        weaponShootAnim.AddMixingTransform(lArm);
        weaponShootAnim.AddMixingTransform(rArm);

        // Recharge is additive on layer 6, above every other layer set here.
        rechargeAnim = anim["Recharge"];
        rechargeAnim.layer = 6;
        rechargeAnim.AddMixingTransform(spine);
        rechargeAnim.blendMode = AnimationBlendMode.Additive;

        anim["CoverShoot"].layer = 4;
        anim["CoverShoot"].blendMode = AnimationBlendMode.Additive;
        anim["CoverShoot"].AddMixingTransform(lArm);
        anim["CoverShoot"].AddMixingTransform(rArm);

        anim["CoverPopUp"].layer = 5;

        // The four hide clips are frozen at speed 0. Hiding scrubs their normalizedTime as the
        // camo fades in and out.
        hideAnim = anim["WeaponHide"];
        hideAnim.layer = 3;
        hideAnim.speed = 0;

        anim["WeaponHideL"].layer = 3;
        anim["WeaponHideL"].speed = 0;

        anim["HideL"].layer = 3;
        anim["HideL"].speed = 0;

        anim["Hide"].layer = 3;
        anim["Hide"].speed = 0;

        // Doubles the playback speed of skid, crouch transitions and run stops so these
        // transitions finish in half their clip length.
        anim["Skid"].speed = 2;
        anim["IdleToCrouch"].speed = 2;
        anim["CrouchToIdle"].speed = 2;

        anim["RunStopLeft"].speed = 2;
        anim["RunStopRight"].speed = 2;

        anim["Hang"].layer = 5;
        anim["HangClimbLoose"].layer = 5;

        // The hit reactions play additively on the spine at layer 5, so they shake the upper body
        // over the current motion instead of replacing it.
        hitBodyFrontAnim1 = anim["HitBody1"];
        hitBodyFrontAnim2 = anim["HitBody2"];
        hitHeadFrontAnim1 = anim["HitHead1"];
        hitHeadFrontAnim2 = anim["HitHead2"];

        hitBodyFrontAnim1.AddMixingTransform(spine);
        hitBodyFrontAnim2.AddMixingTransform(spine);
        hitHeadFrontAnim1.AddMixingTransform(spine);
        hitHeadFrontAnim2.AddMixingTransform(spine);

        hitBodyFrontAnim1.layer = 5;
        hitBodyFrontAnim2.layer = 5;
        hitHeadFrontAnim1.layer = 5;
        hitHeadFrontAnim2.layer = 5;

        hitBodyFrontAnim1.blendMode = AnimationBlendMode.Additive;
        hitBodyFrontAnim2.blendMode = AnimationBlendMode.Additive;
        hitHeadFrontAnim1.blendMode = AnimationBlendMode.Additive;
        hitHeadFrontAnim2.blendMode = AnimationBlendMode.Additive;

        // Turns off collisions between layers 2 and 11, 11 and 8, and 11 with itself.
        Physics.IgnoreLayerCollision(2, 11, true);
        Physics.IgnoreLayerCollision(11, 8, true);
        Physics.IgnoreLayerCollision(11, 11, true);

        // The intro keeps the headlight dark and the face glow off until FinishWakingUpCoroutine
        // ramps them up. Every other start lights the face at once.
        if (state == State.WakingUp && Application.loadedLevelName == "Level1") //Intro
        {
            headLight.intensity = 0;
            StartCoroutine(WakeUp());
        }
        else
        {
            myMat.SetFloat("_FaceGlowIntensity", 1f);
        }

        // Clears any camo left in the material values from a previous run or scene.
        myMat.SetFloat("_Camo", 0);
        blasterMat.SetFloat("_Camo", 0);
    }

    /// <summary>
    /// Intro sequence. The stand-up clip is frozen on its first frame, two status lines appear
    /// three seconds apart, and the "After the Fall" conversation starts. When it ends, the
    /// dialogue system calls FinishWakingUp.
    /// </summary>
    IEnumerator WakeUp()
    {
        myMat.SetFloat("_FaceGlowIntensity", 0f);

        yield return new WaitForSeconds(1f);

        fadeScript.FadeIn(2f);

        // Enabled at weight 1 and speed 0 so the character lies on the stand-up clip's first frame
        // until FinishWakingUpCoroutine releases it.
        anim["IntroStandUp"].enabled = true;
        anim["IntroStandUp"].weight = 1;
        anim["IntroStandUp"].normalizedTime = 0;
        anim["IntroStandUp"].speed = 0;
        TriggeredParticles.instance.PlayEntryPointDirt();

        yield return new WaitForSeconds(3);
        BlurryTextWriter.instance.gameObject.SetActive(true);
        BlurryTextWriter.instance.WriteLine(1, Strings.LandingSuccessful);
        yield return new WaitForSeconds(3);
        BlurryTextWriter.instance.WriteLine(2, Strings.HealthMonitorOffline, true);
        yield return new WaitForSeconds(3);
        BlurryTextWriter.instance.Clear();
        BlurryTextWriter.instance.Clear();
        yield return new WaitForSeconds(1);

        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("After the Fall"), this, FinishWakingUp);
    }

    private void FinishWakingUp()
    {
        StartCoroutine(FinishWakingUpCoroutine());
    }

    /// <summary>
    /// MoveTowards lands exactly on its target, so the exact comparison with 1 ends the loop. The
    /// glow rises at 5 per second and the headlight at 40 toward 8, so both reach full in 0.2 s.
    /// </summary>
    private IEnumerator FinishWakingUpCoroutine()
    {
        AudioWrapper.PostEvent("Player_WakeUpSwitchOn", this.gameObject);

        if (AudioWrapper.notUsingWwise){
        audio.clip = switchOnSound;
        audio.pitch = 1f;
        audio.Play();
        }

        float intensity = 0f;

        while (intensity != 1f)
        {
            headLight.intensity = Mathf.MoveTowards(headLight.intensity, 8f, Time.deltaTime * 5f * 8f);
            intensity = Mathf.MoveTowards(intensity, 1f, Time.deltaTime * 5f);
            myMat.SetFloat("_FaceGlowIntensity", intensity);
            yield return null;
        }

        headLight.intensity = 8f;

        AudioWrapper.PostEvent("Player_WakeUpStandUp", this.gameObject);

        // Releases the frozen stand-up clip. The loop below waits for it to finish before the
        // "After Standing" conversation.
        anim["IntroStandUp"].speed = 1f;

        while (anim["IntroStandUp"].normalizedTime < 1f)
        {
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);
        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("After Standing"), this, DialogueEnd);
    }

    /// <summary>
    /// Runs when the "After Standing" conversation ends. It advances the tutorial flag and queues
    /// two tutorial messages.
    /// </summary>
    void DialogueEnd()
    {
        controlsTutorialState = 1;
        TutorialMessages.DisplayMessage(Strings.LookAroundWith, null, true);
        TutorialMessages.DisplayMessage(Strings.ExamineTwoPoints, null, true);
    }

    #region WAKING UP
    /// <summary>
    /// While the tutorial messages are up, the only action allowed is drawing the weapon by aiming
    /// and holstering when aim is released. Nothing here moves the character, and without tutorial
    /// messages the state does nothing.
    /// </summary>
    void WakingUp()
    {
        if (TutorialMessages.main.enabled) //This prevents you from drawing the weapon illegally for the tutorial
        {
            if (!weaponDrawn)
            {
                if (drawingWeapon)
                {
                    HolsterWeaponLogic();
                }
                else
                {
                    if (Inputs.ShouldBeAimingWeapon())
                    {
                        DrawWeapon();
                    }
                }
            }
            else
            {
                if (drawingWeapon)
                {
                    DrawWeaponLogic();
                }
                else
                {
                    // Aiming is skipped while time is scaled, such as while the status screen
                    // freezes time.
                    if (Time.timeScale == 1)
                    {
                        SetAimAmount();
                        if (!Inputs.ShouldBeAimingWeapon())
                        {
                            HolsterWeapon();
                        }
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Freezing time with timeScale 0 stops every handler that checks Time.timeScale and every
    /// WaitForSeconds.
    /// </summary>
    public void EnableStatusScreen()
    {
        AudioWrapper.PostEvent("PressStart", this.gameObject);
        Time.timeScale = 0f;
        StatusScreen.instance.enabled = true;
    }
    
    /// <summary>
    /// Shows the menu prompt and waits 0.7 s from the key press before opening the menu. The wait
    /// ends early if the state becomes NIS.
    /// </summary>
    IEnumerator EnterInGameMenu()
    {

        Debug.Log("Entering main menu");

        BlurryTextWriter.instance.WriteLine(1, Strings.RunMenu);
        while (state != State.NIS && pauseTimer + 0.7f > Time.time)
        {
            yield return null;
        }

        InGameMenu.instance.EnableMe();
    }

    void Update()
    {
        // While a hide clip is active, the player's world position is passed to the body shader
        // for the camo effect.
        if (hideAnim.enabled)
            myMat.SetVector("_WorldObjectPosition", new Vector4(transform.position.x, transform.position.y, transform.position.z, 0));

        horizontalJoystickInput = Inputs.GetAxisHorizontal();



        // Copied first so the Inspector shows the state this frame's handler runs with.
        stateReadout = state;

        //If we're not in an NIS and we push status screen, we enter the in-game menu
        if (state != State.NIS && !transferToNIS && Inputs.GetKeyDown(Inputs.keyStatusScreen))
        {
            pauseTimer = Time.time;
            StartCoroutine(EnterInGameMenu());
        }
        // The dot is parked every frame. CastLaserSight moves it back only in frames where a
        // handler calls it with the laser on, so it never lingers after a state change.
        laserPoint.transform.position = laserBanishmentPosition;

        // Exactly one handler runs per frame. A handler that changes state takes effect on the
        // next frame. States without a case here, such as NIS, run no per-frame logic.
        switch (state)
        {
            case State.WakingUp:
                WakingUp();
                break;

            case State.Idle:
                IdleWithoutWeapon();
                break;

            case State.IdleWithWeapon:
                IdleWithWeapon();
                break;

            case State.Walking:
                WalkWithoutWeapon();
                break;

            case State.WalkingWithWeapon:
                WalkWithWeapon();
                break;

            case State.WalkingInWater:
                WalkInWaterWithoutWeapon();
                break;

            case State.WalkingWithWeaponInWater:
                WalkInWaterWithWeapon();
                break;

            case State.Crouching:
                Crouching();
                break;

            case State.CrouchingWithWeapon:
                CrouchingWithWeapon();
                break;

            case State.CrouchIdle:
                CrouchIdle();
                break;

            case State.CrouchIdleWithWeapon:
                CrouchIdleWithWeapon();
                break;

            case State.Stunned:
                Stunned();
                break;

            case State.Stopping:
                Stopping();
                break;

            case State.SilentKilling:
                SilentKilling();
                break;

            case State.Skidding:
                Skidding();
                break;

            case State.SkidToIdle:
                SkidToIdle();
                break;

            case State.SkidToRun:
                SkidToRun();
                break;

            case State.Sliding:
                Sliding();
                break;

            case State.Hiding:
                Hiding();
                break;

            case State.CoverHiding:
                CoverHiding();
                break;

            case State.CoverVaultingTakeDown:
                CoverVaultingTakeDown();
                break;

            case State.CoverAiming:
                CoverAiming();
                break;

            case State.CoverVerticalHiding:
                CoverVerticalHiding();
                break;

            case State.CoverVerticalAiming:
                CoverVerticalAiming();
                break;

            case State.CoverVaulting:
                CoverVaulting();
                break;

            case State.Recharging:
                Recharging();
                break;

            case State.Airborne:
                Airborne();
                break;

            case State.WallClinging:
                WallClinging();
                break;

            case State.Hanging:
                Hanging();
                break;

            case State.HangClimbing:
                HangClimbing();
                break;

            case State.EnterRightCover:
                EnterRightCover();
                break;

            case State.EnterLeftCover:
                EnterLeftCover();
                break;

            case State.EnterRightVerticalCover:
                EnterRightVerticalCover();
                break;

            case State.EnterLeftVerticalCover:
                EnterLeftVerticalCover();
                break;

            case State.PounceHit:
                PounceHit();
                break;

            case State.SwitchingOnScan:
                SwitchingOnScan();
                break;

            case State.SwitchingOffScan:
                SwitchingOffScan();
                break;

            case State.Scanning:
                Scanning();
                break;

            case State.WeaponTutorial:
                WeaponTutorial();
                break;

            case State.WeaponTutorialDrawn:
                WeaponTutorialDrawn();
                break;

            case State.SubmergedIdle:
                IdleSubmerged();
                break;

            case State.SubmergedWalking:
                WalkSubmerged();
                break;

            case State.Dead:
                Dead();
                break;
        }
        // The flashlight key only works with the weapon out, the weapon usable and outside
        // cyberspace.
        if (weaponDrawn && Inputs.GetKeyDown(Inputs.keyFlashlight) && UserData.canShoot && !Ascii.inCyberSpace)
        {
            ToggleFlashLight();
        }

        //Ammo goes here
        if (ammo < 5 && shotTimer + 12f < Time.time)
        {
            ammo++;
            shotTimer = Time.time;
        }
        // The streak is cleared 2 s after killTimer. If it reaches 6 before that, it grants the
        // achievement and starts over.
        if (killCounter > 0)
        {
            if (killTimer + 2f < Time.time)
                killCounter = 0;

            if (killCounter >= 6)
            {
                killCounter = 0;
                Achievements.GrantAchivement("MilitaryMachine");
            }
        }

        // Switches the control scheme to whichever device last sent input, checked every frame.
        if (Inputs.controlType == Inputs.ControlType.WindowsController)
        {
            if (Inputs.IsDetectingKeyboardInput())
                Inputs.ConfigureForKeyboardMouse();
        }
        else
        {
            if (Inputs.IsDetectingGamepadInput())
                Inputs.ConfigureForWindows();
        }

        // A broken shield comes back once shieldRechargeTime has passed since the last hit. Each
        // new hit pushes that moment back.
        if (lastTimeDamageWasTaken + shieldRechargeTime < Time.time && shieldBroken)
        {
            ReApplyShields();
        }

        // With the shield up and not hiding, energy regenerates at 2% of its maximum per second.
        // At shieldRechargeSpeed 1, empty to full takes 50 s. Health regenerates at a quarter of
        // that rate, 200 s for a full bar.
        if (!shieldBroken && state != State.Hiding && state != State.NIS)
        {
            energy = Mathf.MoveTowards(energy, energyOnStart, Time.deltaTime * 0.02f * energyOnStart * shieldRechargeSpeed);
            health = Mathf.MoveTowards(health, healthOnStart, Time.deltaTime * 0.02f * healthOnStart * shieldRechargeSpeed * 0.25f);
        }

        // Outside scripted sequences the player is held on the z = 0 plane every frame.
        if (state != State.NIS)
            myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0f);

        if (AudioWrapper.inCombat)
        {
            AudioWrapper.AreEnemiesDead();
        }
    }

    /// <summary>
    /// Tutorial variant of idle. The only action is drawing by aiming, which moves to
    /// WeaponTutorialDrawn.
    /// </summary>
    void WeaponTutorial()
    {
        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }
        else
        {
            if (Inputs.ShouldBeAimingWeapon())
            {
                state = State.WeaponTutorialDrawn;
                DrawWeapon();
            }
        }
    }

    void WeaponTutorialDrawn()
    {
        if (drawingWeapon)
        {
            DrawWeaponLogic();
        }
        else
        {
            CastLaserSight();
            // Maps the right-stick vertical axis from -1..1 onto the aim clip's 0..1. A centred
            // stick gives 0.5.
            weaponAimAnim.normalizedTime =
                (Inputs.GetRightAxisVertical() + 1f) / 2f;
            CheckForWeaponInputs();
            if (!Inputs.ShouldBeAimingWeapon())
            {
                state = State.WeaponTutorial;
                Debug.Log("Holstering weapon");
                HolsterWeapon();
            }
        }
    }

    /// <summary>
    /// Ramps heightMod to 1, then turns on scanMode and enters Scanning. Mathf.Approximately stops
    /// it on the first frame it lands at 1.
    /// </summary>
    void SwitchingOnScan()
    {
        if (!Mathf.Approximately(heightMod, 1f))
        {
            heightMod = Mathf.MoveTowards(heightMod, 1f, Time.deltaTime * 8f * 10);
        }
        else
        {
            scanMode.enabled = true;

            state = State.Scanning;
        }
    }

    /// <summary>
    /// Mirror of SwitchingOnScan: ramps heightMod to 0, turns off scanMode and returns to Idle.
    /// </summary>
    void SwitchingOffScan()
    {
        if (!Mathf.Approximately(heightMod, 0))
        {
            heightMod = Mathf.MoveTowards(heightMod, 0, Time.deltaTime * 8f * 10);
        }
        else
        {
            scanMode.enabled = false;

            state = State.Idle;
        }
    }

    void Scanning()
    {

    }

    public void PickUpObject()
    {
        anim.CrossFade("PickUp");
    }

    /// <summary>
    /// Noise rises linearly between walk and run speed. With maxWalkSpeed 3 and maxRunSpeed 5, a
    /// speed of 3.5 gives 0.5 / 2 = 0.25, and speeds of 4 and up give 1 / 2 = 0.5. Crouching stays
    /// silent.
    /// </summary>
    void DetermineEmittedSound()
    {
        emittedSound = 0f;
        if (!crouching)
            emittedSound = Mathf.Clamp((currentSpeed - maxWalkSpeed), 0f, 1f) / (maxRunSpeed - maxWalkSpeed);
    }

    /// <summary>
    /// Marks the player as loud for half a second after a shot, then silent again.
    /// </summary>
    IEnumerator EmitWeaponSound()
    {
        emittedSound = 1f;
        yield return new WaitForSeconds(0.5f);
        emittedSound = 0f;
    }

    /// <summary>
    /// Idle with the weapon out. It finishes any draw in progress, keeps the laser updated, aims
    /// and fires, and can cloak or holster. Crouching checks and the shared Idle logic then run
    /// every frame.
    /// </summary>
    void IdleWithWeapon()
    {
        if (drawingWeapon)
        {
            DrawWeaponLogic();
        }
        else
        {
            CastLaserSight();
            // Aim, fire, cloak and holster input only count at normal time scale, so nothing fires
            // while a pause or slow-motion is active.
            if (Time.timeScale == 1f)
            {
                if (Inputs.ShouldBeAimingWeapon())
                {
                    SetAimAmount();
                }

                CheckForWeaponInputs();

                // Cloaking is blocked while touching low cover on either side or facing vertical
                // cover, so the cover input is not shadowed by the camo input there.
                if (Inputs.IsHoldingCamo() == true && UserData.canCloak && !CanEnterVerticalCover() && !coverColliderLeftScript.isColliding && !coverColliderRightScript.isColliding)
                {
                    // The hide clip is chosen by facing, using the weapon-holding variants because
                    // the weapon is out.
                    if (charTransform.localEulerAngles == rightRotation)
                    {
                        hideAnim = anim["WeaponHide"];
                    }
                    else
                    {
                        hideAnim = anim["WeaponHideL"];
                    }

                    EnterHideState();
                }

                // With no aim input, the aim drifts toward 0.48 at 2 per second, settling the gun
                // just below level.
                if (!Inputs.ShouldBeAimingWeapon())
                {
                    aimAmount = Mathf.MoveTowards(aimAmount, 0.48f, Time.deltaTime * 2f);
                    weaponAimAnim.normalizedTime = aimAmount;
                }

                if (ShouldIHolster())
                {
                    state = State.Idle;
                    HolsterWeapon();
                }
            }
        }

        CheckForCrouching();

        // Shared idle logic runs after the state-specific part. It can switch state again in the
        // same frame.
        Idle();
    }

    public void GrabWeapon()
    {
        // Clearing the parent first and then parenting to handSlot, with local position, rotation
        // and scale reset, snaps the weapon exactly onto the hand.
        weapon.parent = null;
        weapon.parent = handSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
    }

    /// <summary>
    /// Idle without the weapon. It finishes any holster in progress, can cloak, and draws the
    /// weapon on aim or draw input unless a scripted sequence is pending.
    /// </summary>
    void IdleWithoutWeapon()
    {
        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }
        else
        {
            if (Inputs.IsHoldingCamo() == true && UserData.canCloak && !CanEnterVerticalCover() && !coverColliderLeftScript.isColliding && !coverColliderRightScript.isColliding)
            {
                if (charTransform.localEulerAngles == rightRotation)
                {
                    hideAnim = anim["Hide"];
                }
                else
                {
                    hideAnim = anim["HideL"];
                }

                EnterHideState();
            }

            if (ShouldIDrawWeapon() && !transferToNIS)
            {
                state = State.IdleWithWeapon;

                DrawWeapon();
            }
        }

        CheckForCrouching();

        Idle();
    }

    /// <summary>
    /// Recharging only starts when ammo is below 5. In cover the additive recharge clip is skipped
    /// so the cover pose stays intact, but the face and headlight still go dark.
    /// </summary>
    void CheckForEnterRechargeState()
    {
        if (Inputs.GetKeyDown(Inputs.keyRecharge) && ammo < 5)
        {
            if (state != State.CoverHiding && state != State.CoverVerticalHiding)
            {
                rechargeAnim.enabled = true;
                rechargeAnim.normalizedTime = 0;
                rechargeAnim.speed = 1;
                rechargeAnim.weight = 1;
            }

            myMat.SetFloat("_FaceGlowIntensity", 0f);
            headLight.intensity = 0;
            rechargeState = state;
            // The timer starts at the current ammo, so only the missing rounds have to refill.
            rechargeTimer = ammo;
            state = State.Recharging;
        }
    }

    /// <summary>
    /// Costs 0.2 health per second and adds ammo at 5 per second. Example: from 2 rounds, reaching
    /// 5 takes 0.6 s and costs 0.12 health. At 5 the lights come back and the saved state resumes.
    /// </summary>
    void Recharging()
    {
        health -= Time.deltaTime / 5f;

        rechargeTimer = Mathf.MoveTowards(rechargeTimer, 5, Time.deltaTime * 5f);

        ammo = (int)Mathf.Floor(rechargeTimer);

        if (ammo == 5)
        {
            myMat.SetFloat("_FaceGlowIntensity", 1f);
            headLight.intensity = 8f;
            state = rechargeState;
            // In cover the recharge clip was never started, so there is nothing to fade out.
            if (state != State.CoverHiding && state != State.CoverVerticalHiding)
            {
                StartCoroutine(DeactivateRechargeAnim());
            }
        }
    }

    public void SwitchOffFaceLight()
    {
        myMat.SetFloat("_FaceGlowIntensity", 0f);
    }

    public void SwitchOnFaceLight()
    {
        myMat.SetFloat("_FaceGlowIntensity", 1f);
    }

    /// <summary>
    /// Fades the recharge clip's weight from 1 to 0 at 3 per second (about 0.33 s), then disables
    /// and rewinds it so the next recharge starts clean.
    /// </summary>
    IEnumerator DeactivateRechargeAnim()
    {
        var d = 1f;

        while (d != 0)
        {
            d = Mathf.MoveTowards(d, 0, Time.deltaTime * 3f);

            rechargeAnim.weight = d;

            yield return null;
        }

        rechargeAnim.enabled = false;
        rechargeAnim.normalizedTime = 0;
        rechargeAnim.speed = 0;
    }

    /// <summary>
    /// Holsters the weapon from a coroutine, advancing the holster sequence each frame until it
    /// finishes, for use while Update runs no handler.
    /// </summary>
    public IEnumerator HolsterWeaponNIS()
    {
        HolsterWeapon();

        while (drawingWeapon)
        {
            HolsterWeaponLogic();
            yield return null;
        }
    }

    /// <summary>
    /// Draws the weapon from a coroutine, advancing the draw sequence each frame until it finishes.
    /// </summary>
    public IEnumerator DrawWeaponNIS()
    {
        DrawWeapon();

        while (drawingWeapon)
        {
            DrawWeaponLogic();
            yield return null;
        }
    }

    /// <summary>
    /// Shared by the idle handlers: takedown and cover checks, recharge, the hand-over to scripted
    /// sequences, starting to walk, jumping and turning with the right stick.
    /// </summary>
    void Idle()
    {
        // Resets the footstep phase so the first step after starting to walk fires in the first
        // window of the walk cycle.
        footstep = 1;

        CheckForSilentKilling();

        CheckForVerticalCoverEntryWhileWalking();

        CheckForEnterRechargeState();

        // A pending scripted sequence takes over here. The weapon is holstered by coroutine
        // because the NIS state runs no handler to advance the holster.
        if (transferToNIS)
        {
            state = State.NIS;
            if (weaponDrawn)
                StartCoroutine(HolsterWeaponNIS());
        }

        if (Inputs.GetKey(Inputs.keyRight) ||
            Inputs.GetKey(Inputs.keyLeft) ||
            (Mathf.Abs(Inputs.GetAxisHorizontal()) > Inputs.joystickDeadZone && !transferToNIS)
            )
        {
            // SwitchStateToWalking chooses Walking or WalkingWithWeapon from weaponDrawn, so both
            // branches land in the right state.
            if (!transferToNIS)
            {
                if (!weaponDrawn)
                {
                    SwitchStateToWalking();
                }
                else
                {
                    SwitchStateToWalking();
                }

                // Rewinds the walk and jog clips so walking starts from the beginning of the
                // cycle, where the footstep windows expect it.
                ResetRunAndWalkAnims();

                if (!crouching)
                {
                    anim.CrossFade("Walk");
                }
                else
                {
                    if (weaponDrawn)
                        anim.CrossFade("CrouchWalk");
                    else
                        anim.CrossFade("CrouchWalkFast");
                }
            }
        }

        // A constant downward velocity keeps the controller pressed to the ground while standing.
        verticalVelocity = gravity;

        MoveController();

        if (Inputs.GetKeyDown("space") || Inputs.GetKeyDown(Inputs.keyJump))
        {
            // No jump while the draw or holster sequence runs or while time is almost frozen. A
            // drawn weapon is holstered first because Airborne only runs the holster logic.
            if (!drawingWeapon && Time.timeScale > 0.1f)
            {
                if (weaponDrawn)
                {
                    HolsterWeapon();
                }

                Jump();
            }
        }

        // With the weapon out, the right stick turns the character on the spot. The 0.1 threshold
        // ignores a resting stick.
        if (weaponDrawn && Time.timeScale > 0.1f)
        {
            if (Inputs.GetRightAxisHorizontal() > 0.1f && charTransform.localEulerAngles == leftRotation)
            {
                SetOrientationToRight();
            }
            else if (Inputs.GetRightAxisHorizontal() < -0.1f && charTransform.localEulerAngles == rightRotation)
            {
                SetOrientationToLeft();
            }
        }
    }

    /// <summary>
    /// Reads fire input in one of three modes. Charge mode needs a held trigger to fill
    /// weaponCharge. Semi-auto fires on each press. When the weapon cannot shoot, a press plays an
    /// error sound and a message.
    /// </summary>
    void CheckForWeaponInputs()
    {
        if (UserData.canShoot)
        {
            // Charge mode. Holding fire for about 0.5 s fires one shot, and firingWeapon then
            // blocks further shots until the trigger is released.
            if (!UserData.hasSemiAuto)
            {
                if (!firingWeapon)
                {
                    if (Inputs.DidPressFire())
                    {
                        AudioWrapper.PostEvent("Player_WeaponCharge", gunAudioSource);
                    }

                    if (Inputs.DidReleaseFire())
                    {
                        AudioWrapper.PostEvent("Player_WeaponReleaseCharge", gunAudioSource);
                    }

                    // weaponCharge rises 2 per second while held. When it reaches 1 it resets to 0
                    // and FireWeapon starts, which applies its own cooldown.
                    if (Inputs.IsHoldingFire())
                    {
                        weaponCharge += Time.deltaTime * 2f;
                        blasterMat.SetFloat("_lightIntensity", weaponCharge);

                        if (weaponCharge >= 1f)
                        {
                            firingWeapon = true;
                            weaponCharge = 0f;
                            blasterMat.SetFloat("_lightIntensity", weaponCharge);
                            StartCoroutine(FireWeapon());
                        }
                    }
                    else
                    {
                        // Released early, the charge drains at 1 per second, and the glow fades
                        // with it.
                        if (weaponCharge != 0)
                        {
                            weaponCharge = Mathf.MoveTowards(weaponCharge, 0, Time.deltaTime);
                            blasterMat.SetFloat("_lightIntensity", weaponCharge);
                        }
                    }
                }
                else
                {
                    // After a charged shot, only releasing the trigger re-arms the charge.
                    if (!Inputs.IsHoldingFire())
                    {
                        firingWeapon = false;
                        weaponCharge = 0f;
                        blasterMat.SetFloat("_lightIntensity", weaponCharge);
                    }
                }
            }
            else
            {
                // Semi-auto: each press starts FireWeapon. The shot rate is limited by the
                // cooldown inside FireWeapon.
                if (Inputs.DidPressFire() && !firingWeapon)
                {
                    StartCoroutine(FireWeapon());
                }
            }
        }
        else
        {
            if (Inputs.DidPressFire())
            {
                AudioWrapper.PostEvent("Player_WeaponBroken", gunAudioSource);

                if (AudioWrapper.notUsingWwise)
                {
                    gunAudioSource.audio.clip = gunErrorSound;
                    gunAudioSource.audio.Play();
                }

                if(!UserData.canShoot)
                    OnScreenMessages.ShowText(Strings.WeaponDamaged);
            }
        }
    }

    /// <summary>
    /// Jump input holsters and jumps. Losing ground contact holsters, starts the fall clip and
    /// switches to Airborne with zero vertical speed, so gravity builds from rest.
    /// </summary>
    void CheckForGroundednessAndJumping()
    {
        if (Inputs.GetKeyDown("space") || Inputs.GetKeyDown(Inputs.keyJump))
        {
            if (!drawingWeapon && Time.timeScale > 0.1f)
            {
                if (weaponDrawn)
                {
                    HolsterWeapon();
                }
                Jump();
            }
        }

        if (!controller.isGrounded)
        {
            if (weaponDrawn)
            {
                HolsterWeapon();
            }
            verticalVelocity = 0f;
            anim.CrossFade("Fall");
            state = State.Airborne;
        }
    }

    /// <summary>
    /// Walking with the weapon out. It finishes any draw, aims with the walking mapping, fires, can
    /// cloak and can holster, then runs the shared Walk logic.
    /// </summary>
    void WalkWithWeapon()
    {
        if (drawingWeapon)
        {
            DrawWeaponLogic();
        }
        else
        {
            CastLaserSight();
            if (Time.timeScale == 1f)
            {
                if (Inputs.ShouldBeAimingWeapon())
                {
                    SetAimAmountWalking();
                }

                CheckForWeaponInputs();

                // Besides the idle cloak rules, cloaking is blocked for 1 s after leaving cover.
                if (Inputs.IsHoldingCamo() == true && UserData.canCloak && !CanEnterVerticalCover() && leaveCoverTimer + 1f < Time.time && !coverColliderLeftScript.isColliding && !coverColliderRightScript.isColliding)
                {
                    if (charTransform.localEulerAngles == rightRotation)
                    {
                        hideAnim = anim["WeaponHide"];
                    }
                    else
                    {
                        hideAnim = anim["WeaponHideL"];
                    }

                    EnterHideState();
                }

                // Walking settles the idle aim at 0.45, slightly lower than standing.
                if (!Inputs.ShouldBeAimingWeapon())
                {
                    aimAmount = Mathf.MoveTowards(aimAmount, 0.45f, Time.deltaTime * 2f);
                    weaponAimAnim.normalizedTime = aimAmount;
                }

                if (ShouldIHolster())
                {
                    state = State.Walking;
                    HolsterWeapon();
                }
            }
        }

        Walk();
    }

    /// <summary>
    /// Gamepad: (v + 1.125) / 2, so v = -1, 0, 1 gives 0.0625, 0.5625, 1.0625. Mouse: angle from a
    /// point 0.7 above the origin to the cursor, a = atan(dy / |dx|) in radians, then 1 − (a + 1) /
    /// 2 + 0.1, clamped to 0..1. In water the result is capped at 0.7.
    /// </summary>
    void SetAimAmount()
    {
        if (Inputs.controlType != Inputs.ControlType.WindowsKeyboard)
        {
            aimAmount = (Inputs.GetRightAxisVertical() + 0.125f + 1f) / 2f;
            weaponAimAnim.normalizedTime = aimAmount;
        }
        else
        {
            var zDest = myTransform.position.y + 0.7f; // Magic number
            var xDis = Mathf.Abs(PCMouseCursor.instance.p.x - myTransform.position.x);
            var yDis = PCMouseCursor.instance.p.y - zDest;
            // Example: a cursor level with the aim point gives a = 0 and 0.6. At 45° up, a ≈ 0.785
            // gives about 0.21. Straight above, |dx| is 0, the float division gives infinity and a
            // ≈ 1.571, which clamps to 0.
            var angle = Mathf.Atan(yDis / xDis);
            angle = 1f - ((angle + 1f) / 2f);
            angle += 0.1f;
            angle = Mathf.Clamp(angle, 0, 1f);

            weaponAimAnim.normalizedTime = angle;
        }
        if (isInWater)
        {
            weaponAimAnim.normalizedTime = Mathf.Clamp(weaponAimAnim.normalizedTime, 0, 0.7f);
        }
    }

    /// <summary>
    /// Same mapping as SetAimAmount. It is used by the walking handlers, CrouchingWithWeapon and
    /// the weapon states in water.
    /// </summary>
    void SetAimAmountWalking()
    {
        if (Inputs.controlType != Inputs.ControlType.WindowsKeyboard)
        {
            aimAmount = (Inputs.GetRightAxisVertical() + 0.125f + 1f) / 2f;
            weaponAimAnim.normalizedTime = aimAmount;
        }
        else
        {
            var zDest = myTransform.position.y + 0.7f; // Magic number
            var xDis = Mathf.Abs(PCMouseCursor.instance.p.x - myTransform.position.x);
            var yDis = PCMouseCursor.instance.p.y - zDest;
            var angle = Mathf.Atan(yDis / xDis);
            angle = 1f - ((angle + 1f) / 2f);
            angle += 0.1f;
            angle = Mathf.Clamp(angle, 0, 1f);

            weaponAimAnim.normalizedTime = angle;
        }
        if (isInWater)
        {
            weaponAimAnim.normalizedTime = Mathf.Clamp(weaponAimAnim.normalizedTime, 0, 0.7f);
        }
    }

    /// <summary>
    /// Walking without the weapon. Drawing switches to WalkingWithWeapon on the walk clip. Cloaking
    /// is also refused while running and for 1 s after leaving cover.
    /// </summary>
    void WalkWithoutWeapon()
    {
        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }
        else
        {
            if (ShouldIDrawWeapon())
            {
                state = State.WalkingWithWeapon;
                anim.CrossFade("Walk");
                DrawWeapon();
            }

            if (Inputs.IsHoldingCamo() == true && !running && UserData.canCloak && !CanEnterVerticalCover() && leaveCoverTimer + 1f < Time.time && !coverColliderLeftScript.isColliding && !coverColliderRightScript.isColliding)
            {
                if (charTransform.localEulerAngles == rightRotation)
                {
                    hideAnim = anim["Hide"];
                }
                else
                {
                    hideAnim = anim["HideL"];
                }

                EnterHideState();
            }
        }

        Walk();
    }

    /// <summary>
    /// Submerged walking only moves and sets the clip speed. At maxWaterWalkSpeed the clip plays at
    /// speed 1. Nothing here returns to idle or leaves the water.
    /// </summary>
    void WalkSubmerged()
    {
        HandleWalkInputsAndGetCurrentSpeed(walkAccelSpeed);
        MoveController();
        anim["WalkSubmergedInWater"].speed = Mathf.Abs(currentSpeed) / maxWaterWalkSpeed;
    }

    /// <summary>
    /// Submerged idle. It allows recharging, the hand-over to scripted sequences, starting to walk
    /// underwater and turning with the right stick. Jumping and cover are not offered.
    /// </summary>
    void IdleSubmerged()
    {
        footstep = 1;

        CheckForEnterRechargeState();

        if (transferToNIS)
        {
            state = State.NIS;
            if (weaponDrawn)
                StartCoroutine(HolsterWeaponNIS());
        }

        if (Inputs.GetKey(Inputs.keyRight) ||
            Inputs.GetKey(Inputs.keyLeft) ||
            (Mathf.Abs(Inputs.GetAxisHorizontal()) > Inputs.joystickDeadZone && !transferToNIS))
        {
            state = State.SubmergedWalking;
            anim.CrossFade("WalkSubmergedInWater");
        }

        verticalVelocity = gravity;

        MoveController();

        if (weaponDrawn && Time.timeScale > 0.1f)
        {
            if (Inputs.GetRightAxisHorizontal() > 0.1f && charTransform.localEulerAngles == leftRotation)
            {
                SetOrientationToRight();
            }
            else if (Inputs.GetRightAxisHorizontal() < -0.1f && charTransform.localEulerAngles == rightRotation)
            {
                SetOrientationToLeft();
            }
        }
    }


    /// <summary>
    /// Wading without the weapon. Drawing moves to the armed wading state, and WalkInWater does the
    /// movement.
    /// </summary>
    void WalkInWaterWithoutWeapon()
    {
        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }
        else
        {
            if (ShouldIDrawWeapon())
            {
                state = State.WalkingWithWeaponInWater;
                DrawWeapon();
            }
        }

        WalkInWater();
    }

    /// <summary>
    /// Wading with the weapon out, using the same aim, fire and holster rules as walking but no
    /// cloaking.
    /// </summary>
    void WalkInWaterWithWeapon()
    {
        if (drawingWeapon)
        {
            DrawWeaponLogic();
        }
        else
        {
            CastLaserSight();
            if (Time.timeScale == 1f)
            {
                if (Inputs.ShouldBeAimingWeapon())
                {
                    SetAimAmountWalking();
                }

                CheckForWeaponInputs();

                if (!Inputs.ShouldBeAimingWeapon())
                {
                    aimAmount = Mathf.MoveTowards(aimAmount, 0.45f, Time.deltaTime * 2f);
                    weaponAimAnim.normalizedTime = aimAmount;
                }

                if (ShouldIHolster())
                {
                    state = State.WalkingInWater;
                    HolsterWeapon();
                }
            }
        }

        WalkInWater();
    }

    /// <summary>
    /// Moves at water speed with splash timing. The clip speed is currentSpeed / 1.3, so full water
    /// speed plays it at 1. Once isInWater is cleared, it returns to a land walking state chosen by
    /// weaponDrawn.
    /// </summary>
    void WalkInWater()
    {
        HandleWalkInputsAndGetCurrentSpeed(walkAccelSpeed);
        MoveController();

        PlayWaterSplashes();

        anim["WalkInWater"].speed = Mathf.Abs(currentSpeed) / maxWaterWalkSpeed;

        if (!isInWater)
        {
            anim.CrossFade("Walk");

            if (!weaponDrawn)
            {
                state = State.Walking;
            }
            else
            {
                state = State.WalkingWithWeapon;
            }
        }
    }

    /// <summary>
    /// Only the surface height is kept from pos. Emission at 40 particles per second runs until
    /// StopSplashing sets it back to 0.
    /// </summary>
    public void StartSplashing(Vector3 pos)
    {
        shouldSplashWater = true;
        splashPos.y = pos.y;
        splashParticle.emissionRate = 40;
    }

    public void StopSplashing()
    {
        shouldSplashWater = false;
        splashParticle.emissionRate = 0;
    }

    /// <summary>
    /// Marks the player as submerged and applies the normal water entry as well.
    /// </summary>
    void PlayerSubmergedInWater()
    {
        submerged = true;
        PlayerEnteredWater();
    }

    /// <summary>
    /// Water disables jumping and ends any run. The footstep phase is reset so splash timing starts
    /// on the first window.
    /// </summary>
    void PlayerEnteredWater()
    {
        isInWater = true;
        footstep = 1;
        canJump = false;
        SetRunningFalse();
    }

    void PlayerExitedWater()
    {
        isInWater = false;
        canJump = true;
    }

    /// <summary>
    /// Hold mode exits when the crouch key is released; toggle mode exits on the next crouch press.
    /// A pending scripted sequence always forces an exit.
    /// </summary>
    bool ShouldExitCrouch()
    {
        if (!Settings.toggleCrouch && !Inputs.IsHoldingCrouch() || (Settings.toggleCrouch && Inputs.GetKeyDown(Inputs.keyCrouch)) || transferToNIS)
        {
            return true;
        }
        return false;
    }

    void CheckForCrouching()
    {
    }

    /// <summary>
    /// Forces a crouch from outside: it holsters any weapon, fast-blends into the unarmed crouch
    /// idle, and shrinks the shield and controller to crouch size.
    /// </summary>
    public void RemoteEnterCrouch()
    {
        crouching = true;
        SetRunningFalse();

        state = State.CrouchIdle;

        if (weaponDrawn)
        {
            HolsterWeapon();
        }

        anim.CrossFade("CrouchIdleFast", 0.1f);
        forceFieldMesh.transform.localPosition = forceFieldPositionCrouch;
        forceFieldMesh.transform.localScale = forceFieldScaleCrouch;
        SetControllerSizeCrouching();
    }

    /// <summary>
    /// Shared walking logic. It moves, checks cover, times footsteps or splashes, scales the clip
    /// to speed, and switches between walk and jog. It then checks ground contact, water entry and
    /// takedowns.
    /// </summary>
    void Walk()
    {
        HandleWalkInputsAndGetCurrentSpeed(walkAccelSpeed);
        MoveController();
        CheckForVerticalCoverEntryWhileWalking();
        if (!running)
        {
            if (!shouldSplashWater)
            {
                PlayWalkFootsteps();
            }
            else
            {
                PlayWaterSplashes();
            }
            if (!weaponDrawn)
            {
                // The walk clip speed is |speed| / (maxWalkSpeed − 2), so at the full walk speed
                // of 3 it plays three times as fast.
                anim["Walk"].speed = Mathf.Abs(currentSpeed) / (maxWalkSpeed - 2f);
                // Without the weapon, going past walk speed turns into a jog. The jog clip starts
                // at the walk clip's phase so the feet do not jump.
                if (Mathf.Abs(currentSpeed) > (maxWalkSpeed + 0.01f))
                {
                    SetRunningTrue();
                    anim.CrossFade("Jog");
                    anim["Jog"].normalizedTime = anim["Walk"].normalizedTime;
                    footstep = 1;
                }
            }
            else
            {
                // With the weapon out the character can face against its motion, so the signed
                // speed makes the walk clip play backwards when backpedalling.
                if (charTransform.localEulerAngles == rightRotation)
                {
                    anim["Walk"].speed = currentSpeed / (maxWalkSpeed - 2f);
                }
                else
                {
                    anim["Walk"].speed = -currentSpeed / (maxWalkSpeed - 2f);
                }
            }
        }
        else
        {
            PlayRunFootsteps();
            // The jog clip speed is |speed| / 3.7, so at maxRunSpeed 5 it plays at about 1.35.
            anim["Jog"].speed = Mathf.Abs(currentSpeed) / (maxRunSpeed - 1.3f);
            // The jog returns to a walk below walk speed or as soon as the weapon is out, again
            // carrying the clip phase across.
            if (Mathf.Abs(currentSpeed) < maxWalkSpeed && running || weaponDrawn)
            {
                SetRunningFalse();
                anim.CrossFade("Walk");
                anim["Walk"].normalizedTime = anim["Jog"].normalizedTime;
            }
        }

        CheckForCrouching();
        CheckForGroundednessAndJumping();

        // Entering water ends any run and picks the wading or submerged walk state. A land state
        // set earlier this frame is overridden.
        if (isInWater)
        {
            SetRunningFalse();
            if (!submerged)
            {
                anim.CrossFade("WalkInWater");

                if (!weaponDrawn)
                {
                    state = State.WalkingInWater;
                }
                else
                {
                    state = State.WalkingWithWeaponInWater;
                }
            }
            else
            {
                anim.CrossFade("WalkSubmergedInWater");
                state = State.SubmergedWalking;
            }
        }

        CheckForSilentKilling();
    }

    /// <summary>
    /// Scripted walk. It picks a stop x near the target, walks there at half walk speed while a
    /// conditional is polled each frame, then snaps to the spot. It either calls callBackMethod by
    /// SendMessage or, if blocked, shows a message and returns to Idle. Unless lockOrientation is
    /// set, the player ends facing the target.
    /// </summary>
    public IEnumerator WalkToTargetAndCallBack(Vector3 target, float distance, bool doubleSided, MonoBehaviour callBack, string callBackMethod, Delegates.BoolDelegate conditional = null, Delegates.VoidDelegate conditionalFunction = null, bool lockOrientation = false)
    {
        state = State.NIS;
        float actualPosition;
        // Double-sided targets use the nearer side. Example: target 10, distance 2. From x 5,
        // |5−12| = 7 > |5−8| = 3, so the stop is 8. From x 15, it is 10 + 2 / 2.5 = 10.8.
        // Single-sided targets always stop at target + distance.
        if (doubleSided)
        {
            if (Mathf.Abs(myTransform.position.x - (target.x + distance)) > Mathf.Abs(myTransform.position.x - (target.x - distance)))
            {
                actualPosition = target.x - distance;
            }
            else
            {
                actualPosition = target.x + (distance / 2.5f);
            }
        }
        else
        {
            actualPosition = target.x + distance;
        }

        if (myTransform.position.x > actualPosition)
        {
            currentSpeed = -maxWalkSpeed / 2f;
        }
        else
        {
            currentSpeed = maxWalkSpeed / 2f;
        }

        if (weaponDrawState == 3)
            HolsterWeapon();

        anim.CrossFade("Walk");

        var didBreak = false;
        var t = Time.time + 0.5f;
        footstep = 1;
        // Stops when within two frames of travel. At 1.5 units per second and 60 fps that is about
        // 0.05 units. The final line then snaps x exactly.
        while (Mathf.Abs(myTransform.position.x - actualPosition) > 2f * Mathf.Abs(currentSpeed) * Time.deltaTime)
        {
            // currentSpeed is negated when facing left, so the walk clip always plays forward.
            // With maxWalkSpeed 3 it plays at 1.5 / 1.3 ≈ 1.15.
            if (facingLeft)
            {
                anim["Walk"].speed = -currentSpeed / (maxWalkSpeed - 1.7f);
            }
            else
            {
                anim["Walk"].speed = currentSpeed / (maxWalkSpeed - 1.7f);
            }

            if (drawingWeapon)
                HolsterWeaponLogic();

            // The simple move skips the controller-enabled check and the orientation updates, so
            // facing stays as set until the walk ends.
            MoveControllerSimple();

            if (conditional != null && conditional())
            {
                conditionalFunction();
            }

            // After a 0.5 s grace period to get moving, zero horizontal controller velocity counts
            // as blocked and aborts the walk without the callback.
            if (controller.velocity.x == 0 && t < Time.time)
            {
                didBreak = true;
                break;
            }

            PlayWalkFootsteps();
            
            yield return null;
        }

        currentSpeed = 0;
        anim.CrossFade("Idle");
        // Any holster still running is finished before control is handed back.
        while (drawingWeapon)
        {
            HolsterWeaponLogic();
            yield return null;
        }

        if (!didBreak)
        {
            callBack.SendMessage(callBackMethod);
        }
        else
        {
            OnScreenMessages.ShowText(Strings.ImBlocked);
            state = State.Idle;
        }

        if (!lockOrientation)
        {
            if (myTransform.position.x > target.x)
            {
                SetOrientationToLeft();
            }
            else
            {
                SetOrientationToRight();
            }
        }

        myTransform.position = new Vector3(actualPosition, myTransform.position.y, 0);
    }


    /// <summary>
    /// Wading version of WalkToTargetAndCallBack. It moves at full maxWaterWalkSpeed on the
    /// WalkInWater clip at speed 1, with no footstep sounds. Stop point, blocking and callback
    /// rules are the same.
    /// </summary>
    public IEnumerator WalkThroughWaterToTargetAndCallBack(Vector3 target, float distance, bool doubleSided, MonoBehaviour callBack, string callBackMethod, Delegates.BoolDelegate conditional, Delegates.VoidDelegate conditionalFunction, bool lockOrientation)
    {
        state = State.NIS;
        float actualPosition;
        if (doubleSided)
        {
            if (Mathf.Abs(myTransform.position.x - (target.x + distance)) > Mathf.Abs(myTransform.position.x - (target.x - distance)))
            {
                actualPosition = target.x - distance;
            }
            else
            {
                actualPosition = target.x + (distance / 2.5f);
            }
        }
        else
        {
            actualPosition = target.x + distance;
        }

        if (myTransform.position.x > actualPosition)
        {
            currentSpeed = -maxWaterWalkSpeed;
        }
        else
        {
            currentSpeed = maxWaterWalkSpeed;
        }

        if (weaponDrawState == 3)
            HolsterWeapon();

        anim.CrossFade("WalkInWater");

        var didBreak = false;
        var t = Time.time + 0.5f;
        while (Mathf.Abs(myTransform.position.x - actualPosition) > 2f * Mathf.Abs(currentSpeed) * Time.deltaTime)
        {
            anim["WalkInWater"].speed = Mathf.Abs(currentSpeed) / maxWaterWalkSpeed;

            if (drawingWeapon)
                HolsterWeaponLogic();

            MoveControllerSimple();

            if (conditional != null && conditional())
            {
                conditionalFunction();
            }

            if (controller.velocity.x == 0 && t < Time.time)
            {
                didBreak = true;
                break;
            }
            yield return null;
        }

        currentSpeed = 0;
        anim.CrossFade("Idle");
        while (drawingWeapon)
        {
            HolsterWeaponLogic();
            yield return null;
        }

        if (!didBreak)
        {
            callBack.SendMessage(callBackMethod);
        }
        else
        {
            OnScreenMessages.ShowText(Strings.ImBlocked);
            state = State.Idle;
        }

        if (!lockOrientation)
        {
            if (myTransform.position.x > target.x)
            {
                SetOrientationToLeft();
            }
            else
            {
                SetOrientationToRight();
            }
        }

        myTransform.position = new Vector3(actualPosition, myTransform.position.y, 0);
    }

    /// <summary>
    /// Jogging version of WalkToTargetAndCallBack at maxRunSpeed. The jog clip plays at 5 / (3 − 1)
    /// = 2.5. Stop point, blocking and callback rules are the same.
    /// </summary>
    public IEnumerator JogToTargetAndCallBack(Vector3 target, float distance, bool doubleSided, MonoBehaviour callBack, string callBackMethod, Delegates.BoolDelegate conditional, Delegates.VoidDelegate conditionalFunction, bool lockOrientation)
    {
        state = State.NIS;
        float actualPosition;
        if (doubleSided)
        {
            if (Mathf.Abs(myTransform.position.x - (target.x + distance)) > Mathf.Abs(myTransform.position.x - (target.x - distance)))
            {
                actualPosition = target.x - distance;
            }
            else
            {
                actualPosition = target.x + (distance / 2.5f);
            }
        }
        else
        {
            actualPosition = target.x + distance;
        }

        if (myTransform.position.x > actualPosition)
        {
            currentSpeed = -maxRunSpeed / 1f;
        }
        else
        {
            currentSpeed = maxRunSpeed / 1f;
        }

        if (weaponDrawState == 3)
            HolsterWeapon();

        anim.CrossFade("Jog");

        var didBreak = false;
        var t = Time.time + 0.5f;
        while (Mathf.Abs(myTransform.position.x - actualPosition) > 2f * Mathf.Abs(currentSpeed) * Time.deltaTime)
        {
            if (facingLeft)
            {
                anim["Jog"].speed = -currentSpeed / (maxWalkSpeed - 1f);
            }
            else
            {
                anim["Jog"].speed = currentSpeed / (maxWalkSpeed - 1f);
            }

            if (drawingWeapon)
                HolsterWeaponLogic();

            MoveControllerSimple();

            if (conditional != null && conditional())
            {
                conditionalFunction();
            }

            if (controller.velocity.x == 0 && t < Time.time)
            {
                didBreak = true;
                break;
            }

            PlayRunFootsteps();

            yield return null;
        }

        currentSpeed = 0;
        anim.CrossFade("Idle");
        while (drawingWeapon)
        {
            HolsterWeaponLogic();
            yield return null;
        }

        if (!didBreak)
        {
            callBack.SendMessage(callBackMethod);
        }
        else
        {
            OnScreenMessages.ShowText(Strings.ImBlocked);
            state = State.Idle;
        }

        if (!lockOrientation)
        {
            if (myTransform.position.x > target.x)
            {
                SetOrientationToLeft();
            }
            else
            {
                SetOrientationToRight();
            }
        }

        myTransform.position = new Vector3(actualPosition, myTransform.position.y, 0);
    }

    /// <summary>
    /// Fires two footsteps per walk cycle. Phase 1 fires once the clip is between 0.22 and 0.70 of
    /// its loop; phase 2 fires once it passes 0.70, then the next loop waits for 0.22 again. Taking
    /// the absolute value of the loop position lets reversed playback, such as backpedalling, still
    /// step.
    /// </summary>
    public void PlayWalkFootsteps()
    {
        float time = Mathf.Abs(anim["Walk"].normalizedTime % 1);
        if (time < 0)
            time++;
        if (footstep == 1)
        {
            if (time > 0.22f && time < 0.70f)
            {
                AudioWrapper.PostEvent("Player_Footstep", footStepSource);

                if (AudioWrapper.notUsingWwise)
                    footStepSource.audio.Play();

                footstep = 2;
            }
        }
        else
        {
            if (time > 0.70f)
            {
                AudioWrapper.PostEvent("Player_Footstep", footStepSource);

                if (AudioWrapper.notUsingWwise)
                    footStepSource.audio.Play();

                footstep = 1;
            }
        }
    }

    /// <summary>
    /// Same two-step timing as PlayWalkFootsteps, read from the wading clip.
    /// </summary>
    public void PlayWaterSplashes()
    {
        float time = Mathf.Abs(anim["WalkInWater"].normalizedTime % 1);
        if (time < 0)
            time++;
        if (footstep == 1)
        {
            if (time > 0.22f && time < 0.70f)
            {
                AudioWrapper.PostEvent("Player_Footstep", footStepSource);

                if (AudioWrapper.notUsingWwise)
                    footStepSource.audio.Play();

                footstep = 2;
            }
        }
        else
        {
            if (time > 0.70f)
            {
                AudioWrapper.PostEvent("Player_Footstep", footStepSource);

                if (AudioWrapper.notUsingWwise)
                    footStepSource.audio.Play();

                footstep = 1;
            }
        }
    }

    /// <summary>
    /// Same two-step timing as PlayWalkFootsteps, read from the jog clip.
    /// </summary>
    public void PlayRunFootsteps()
    {
        float time = Mathf.Abs(anim["Jog"].normalizedTime % 1);
        if (time < 0)
            time++;
        if (footstep == 1)
        {
            if (time > 0.22f && time < 0.70f)
            {
                AudioWrapper.PostEvent("Player_Footstep", footStepSource);

                if (AudioWrapper.notUsingWwise)
                    footStepSource.audio.Play();

                footstep = 2;
            }
        }
        else
        {
            if (time > 0.7f)
            {
                AudioWrapper.PostEvent("Player_Footstep", footStepSource);

                if (AudioWrapper.notUsingWwise)
                    footStepSource.audio.Play();

                footstep = 1;
            }
        }
    }

    /// <summary>
    /// Crouch-walking without the weapon. It moves, checks low cover and takedowns, and can stand
    /// (to a jog if the stick is past 0.4, else a walk) or draw. The clip speed is |speed| / 4.9.
    /// </summary>
    void Crouching()
    {
        HandleWalkInputsAndGetCurrentSpeed(walkAccelSpeed);
        CheckForCoverEntryWhileWalking();
        CheckForSilentKilling();
        MoveController();
        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }
        else
        {
            if (ShouldExitCrouch())
            {
                crouching = false;
                // Standing restores the standard controller capsule and the standing shield before
                // the walk state takes over.
                SetControllerSizeStandard();

                if (horizontalJoystickInput > .4f)
                {
                    anim.CrossFade("Jog", 0.1f);
                }
                else
                {
                    anim.CrossFade("Walk", 0.1f);
                }

                state = State.Walking;

                forceFieldMesh.transform.localPosition = forceFieldPositionStand;
                forceFieldMesh.transform.localScale = forceFieldScaleStand;
            }

            if (ShouldIDrawWeapon())
            {
                DrawWeapon();
                anim.CrossFade("CrouchWalk");
                state = State.CrouchingWithWeapon;
            }
        }
        anim["CrouchWalkFast"].speed = Mathf.Abs(currentSpeed) / (maxCrouchWalkSpeed - 0.1f);
        CheckForGroundednessAndJumping();
    }

    /// <summary>
    /// Crouch-walking with the weapon out. The clip speed takes the sign of facing like the armed
    /// walk, so it plays backwards when backpedalling. Standing keeps the weapon, and holstering
    /// returns to the unarmed crouch walk.
    /// </summary>
    void CrouchingWithWeapon()
    {
        HandleWalkInputsAndGetCurrentSpeed(walkAccelSpeed);
        CheckForCoverEntryWhileWalking();
        CheckForSilentKilling();
        MoveController();
        if (drawingWeapon)
        {
            DrawWeaponLogic();
        }
        else
        {
            if (Inputs.ShouldBeAimingWeapon())
            {
                SetAimAmount();
            }
            if (ShouldExitCrouch())
            {
                SetControllerSizeStandard();
                crouching = false;
                anim.CrossFade("Walk", 0.1f);
                state = State.WalkingWithWeapon;
            }

            if (!Inputs.ShouldBeAimingWeapon())
            {
                aimAmount = Mathf.MoveTowards(aimAmount, 0.48f, Time.deltaTime * 2f);
                weaponAimAnim.normalizedTime = aimAmount;
            }

            if (ShouldIHolster())
            {
                HolsterWeapon();
                anim.CrossFade("CrouchWalkFast");
                state = State.Crouching;
            }

            CheckForWeaponInputs();
        }

        if (charTransform.localEulerAngles == rightRotation)
        {
            anim["CrouchWalk"].speed = currentSpeed / (maxCrouchWalkSpeed - 0.1f);
        }
        else
        {
            anim["CrouchWalk"].speed = -currentSpeed / (maxCrouchWalkSpeed - 0.1f);
        }

        CheckForGroundednessAndJumping();
    }

    /// <summary>
    /// Crouched and still without the weapon. Standing goes to Idle and drawing goes to the armed
    /// crouch walk. The shared Idle logic runs afterwards.
    /// </summary>
    void CrouchIdle()
    {
        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }
        else
        {
            if (ShouldExitCrouch())
            {
                SetControllerSizeStandard();
                anim.CrossFade("Idle");
                crouching = false;
                state = State.Idle;
            }

            if (ShouldIDrawWeapon())
            {
                DrawWeapon();
                anim.CrossFade("CrouchWalk");
                state = State.CrouchingWithWeapon;
            }
        }

        Idle();
    }

    /// <summary>
    /// Crouched and still with the weapon out. It aims or settles at 0.48, can stand armed or
    /// holster, and fires.
    /// </summary>
    void CrouchIdleWithWeapon()
    {
        if (drawingWeapon)
        {
            DrawWeaponLogic();
        }
        else
        {
            if (Inputs.ShouldBeAimingWeapon())
            {
                SetAimAmount();
            }
            else
            {
                aimAmount = Mathf.MoveTowards(aimAmount, 0.48f, Time.deltaTime * 2f);
                weaponAimAnim.normalizedTime = aimAmount;
            }

            if (ShouldExitCrouch())
            {
                anim.CrossFade("Idle");
                crouching = false;
                state = State.IdleWithWeapon;
            }

            if (ShouldIHolster())
            {
                HolsterWeapon();
                anim.CrossFade("CrouchIdleFast");
                state = State.CrouchIdle;
            }

            CheckForWeaponInputs();
        }

        Idle();
    }

    /// <summary>
    /// Toggle mode draws on a draw-key press or while the right trigger is held. Hold mode draws
    /// whenever aim input is present.
    /// </summary>
    bool ShouldIDrawWeapon()
    {
        //Will differ depending on what input method we're using

        if ((Inputs.GetKeyDown(Inputs.keyDraw) || Inputs.IsHoldingRightTrigger()) && Settings.toggleAim) //this is the toggle version
        {
            return true;
        }
        else if (Inputs.ShouldBeAimingWeapon() && !Settings.toggleAim) //this is the hold version
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Toggle mode holsters on the next draw-key press. Hold mode holsters when aim input stops,
    /// except while a scripted sequence is pending.
    /// </summary>
    bool ShouldIHolster() //Will differ depending on what input method we're using
    {
        if (Inputs.GetKeyDown(Inputs.keyDraw) && Settings.toggleAim) //this is the toggle version
        {
            return true;
        }
        else if (!Inputs.ShouldBeAimingWeapon() && !Settings.toggleAim) //this is the hold version
        {
            if (!transferToNIS)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Starts drawing: the draw clip plays at 3x from its start. weaponDrawn is true at once, while
    /// DrawWeaponLogic finishes the sequence over the next frames.
    /// </summary>
    public void DrawWeapon()
    {
        AudioWrapper.PostEvent("Player_WeaponDraw", this.gameObject);
        weaponDrawAnim.normalizedTime = 0f;
        weaponDrawAnim.speed = 3f;
        weaponDrawAnim.enabled = true;
        weaponDrawAnim.weight = 1f;
        weaponDrawTime = Time.time;
        weaponDrawState = 1;
        drawingWeapon = true;
        weaponDrawn = true;
    }

    /// <summary>
    /// Starts holstering: the draw clip plays backwards at -3x from its end. Aiming stops at once
    /// and the lights go out. HolsterWeaponLogic finishes the sequence starting from step 3.
    /// </summary>
    public void HolsterWeapon()
    {
        AudioWrapper.PostEvent("Player_WeaponHolster", this.gameObject);
        weaponDrawAnim.normalizedTime = 1f;
        weaponDrawAnim.speed = -3f;
        weaponDrawAnim.enabled = true;
        weaponDrawAnim.weight = 1f;
        weaponAimAnim.weight = 0f;
        weaponAimAnim.enabled = false;
        weaponDrawTime = Time.time;
        weaponDrawState = 3;
        drawingWeapon = true;
        weaponDrawn = false;
        DisableWeaponLight();
    }

    /// <summary>
    /// Instant holster with no animation. The weapon is put on the thigh, both weapon clips are
    /// disabled and the lights and laser go off. Interrupting hits use it.
    /// </summary>
    public void HolsterWeaponSimple()
    {
        AudioWrapper.PostEvent("Player_WeaponHolster", this.gameObject);
        DisableWeaponLight();
        laser.enabled = false;

        weaponDrawn = false;
        drawingWeapon = false;

        weapon.parent = theighSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
        weaponDrawAnim.enabled = false;
        weaponAimAnim.enabled = false;
    }

    void DrawWeaponSimple()
    {
        AudioWrapper.PostEvent("Player_WeaponDraw", this.gameObject);

        weaponDrawn = true;
        drawingWeapon = true;
    }

    /// <summary>
    /// Draw sequence. About 0.05 s after DrawWeapon the weapon moves to the hand. From 0.22 s the
    /// aim clip is enabled at weight 0 with the current stick aim. Then aim fades in and draw fades
    /// out at 10 per second, about 0.1 s. When aim reaches full weight the weapon light turns on.
    /// </summary>
    void DrawWeaponLogic()
    {
        if (weaponDrawState == 1)
        {
            if (weaponDrawTime + 0.05f <= Time.time)
            {
                weaponDrawState++;
                weapon.parent = null;
                weapon.parent = handSlot;
                weapon.localPosition = Vector3.zero;
                weapon.localEulerAngles = Vector3.zero;
                weapon.localScale = Vector3.one;
            }
        }
        else if (weaponDrawState == 2)
        {
            if (weaponDrawTime + 0.22f <= Time.time)
            {
                weaponAimAnim.enabled = true;
                weaponAimAnim.normalizedTime = (Inputs.GetRightAxisVertical() + 0.125f + 1f) / 2f;
                weaponAimAnim.weight = 0f;
                weaponDrawState++;
            }
        }
        else if (weaponDrawState == 3)
        {

            weaponAimAnim.weight = Mathf.MoveTowards(weaponAimAnim.weight, 1f, Time.deltaTime * 10f);
            weaponDrawAnim.weight = Mathf.MoveTowards(weaponDrawAnim.weight, 0f, Time.deltaTime * 10f);

            if (weaponAimAnim.weight == 1f)
            {
                weaponDrawAnim.enabled = false;
                weaponAimAnim.weight = 1f;
                weaponDrawAnim.weight = 0f;
                weaponAimAnim.speed = 0f;
                drawingWeapon = false;

                EnableWeaponLight();
            }
        }
    }

    /// <summary>
    /// Holster sequence. 0.15 s after HolsterWeapon the weapon returns to the thigh and the step
    /// drops to 2. The draw clip's weight then fades at 10 per second, and at 0 the sequence ends.
    /// </summary>
    void HolsterWeaponLogic()
    {
        if (weaponDrawState == 3 && weaponDrawTime + 0.15f <= Time.time)
        {
            weapon.parent = null;
            weapon.parent = theighSlot;
            weapon.localPosition = Vector3.zero;
            weapon.localEulerAngles = Vector3.zero;
            weapon.localScale = Vector3.one;
            weaponDrawState = 2;
        }

        if (weaponDrawState == 2)
        {
            weaponDrawAnim.weight = Mathf.MoveTowards(weaponDrawAnim.weight, 0f, Time.deltaTime * 10f);

            if (weaponDrawAnim.weight == 0f)
            {
                weaponDrawAnim.weight = 0f;
                weaponDrawAnim.enabled = false;
                drawingWeapon = false;
            }
        }
    }

    /// <summary>
    /// Brakes at 10 per second (a run of 5 stops in 0.5 s). Then it goes idle, or hides if camo is
    /// held or the right mouse button is down. Strong stick input past 0.5 at any point resumes
    /// walking.
    /// </summary>
    void Stopping()
    {
        currentSpeed = Mathf.MoveTowards(currentSpeed, 0f, Time.deltaTime * 10);
        MoveController();

        if (currentSpeed == 0)
        {
            AudioWrapper.SetSwitch("Player_Footstep", "Walk", footStepSource);

            anim.CrossFade("Idle");
            if ((Inputs.IsHoldingCamo() || Input.GetMouseButton(1) && !transferToNIS) && UserData.canCloak)
            {
                if (charTransform.localEulerAngles == rightRotation)
                {
                    hideAnim = anim["Hide"];
                }
                else
                {
                    hideAnim = anim["HideL"];
                }

                hideAnim.enabled = true;

                EnterHideState();
            }
            else
            {
                SwitchStateToIdle();
            }
        }

        if (Mathf.Abs(Inputs.GetAxisHorizontal()) > 0.5f && !transferToNIS && !Inputs.IsHoldingCamo())
        {
            AudioWrapper.SetSwitch("Player_Footstep", "Stop", footStepSource);

            anim.CrossFade("Walk");
            state = State.Walking;
        }
    }

    /// <summary>
    /// The stun lasts as long as the HitByGlitchBomb clip, scaled by stunMultiplier. Then the
    /// glitch particles stop and the player returns to Idle standing still.
    /// </summary>
    void Stunned()
    {

        anim["HitByGlitchBomb"].speed = stunMultiplier;

        if (!anim.IsPlaying("HitByGlitchBomb"))
        {
            anim.Play("Idle");
            glitchParticle.emissionRate = 0f;
            currentSpeed = 0;
            state = State.Idle;
        }

    }

    /// <summary>
    /// Cloaks in place. Hit colliders, wall colliders, the controller (raising
    /// OnControllerDisabled), the weapon light and the shield mesh are all switched off. Callers
    /// must pick hideAnim first, since this enables whichever clip it points at.
    /// </summary>
    void EnterHideState()
    {
        camoCamera.SetActive(true);
        hitColliderHead.enabled = false;
        hitColliderBody.enabled = false;
        currentSpeed = 0;
        anim.CrossFade("Idle");
        hideAnim.enabled = true;

        DisableWeaponLight();

        wallColliderLeft.enabled = false;
        wallColliderRight.enabled = false;

        DisableController();

        forceFieldMesh.gameObject.SetActive(false);

        state = State.Hiding;
    }

    /// <summary>
    /// While the skid clip plays, speed is lerped toward 0 using the clip's progress as the factor,
    /// so braking gets stronger as it ends. Afterwards the character turns round and either
    /// rebounds at skidReboundSpeed toward the held direction or settles to idle.
    /// </summary>
    void Skidding()
    {
        if (anim.IsPlaying("Skid"))
        {
            currentSpeed = Mathf.Lerp(currentSpeed, 0f, anim["Skid"].normalizedTime);
            MoveController();
        }
        else
        {
            if (Inputs.GetKey("d") || Inputs.GetKey("a") || Mathf.Abs(horizontalJoystickInput) >= 0.01f && !transferToNIS)
            {
                if (Inputs.GetKey("a") || horizontalJoystickInput < 0f)
                {
                    currentSpeed = -skidReboundSpeed;
                }
                else
                {
                    currentSpeed = skidReboundSpeed;
                }

                FlipPlayerOrientation();
                anim.Play("SkidToRun");
                state = State.SkidToRun;
            }
            else
            {
                FlipPlayerOrientation();
                anim.Play("SkidToIdle");
                state = State.SkidToIdle;
            }
        }

        if (Inputs.GetKeyDown("space") || Inputs.GetKeyDown(Inputs.keyJump))
        {
            Jump();
        }
    }

    /// <summary>
    /// Waits for the settle clip to finish, then enters the idle state for the current crouch and
    /// weapon flags.
    /// </summary>
    void SkidToIdle()
    {
        if (!anim.IsPlaying("SkidToIdle"))
        {
            SwitchStateToIdle();
            anim.CrossFade("Idle");
        }
    }

    /// <summary>
    /// Keeps moving at the rebound speed and hands over to walking in running mode, on the jog clip
    /// if unarmed or the walk clip if armed.
    /// </summary>
    void SkidToRun()
    {
        MoveController();
        if (anim.IsPlaying("SkidToRun"))
        {
            SwitchStateToWalking();
            SetRunningTrue();
            if (!weaponDrawn)
            {
                anim.CrossFade("Jog");
            }
            else
            {
                anim.CrossFade("Walk");
            }
        }
    }

    /// <summary>
    /// Any rotation other than exactly leftRotation is treated as facing right, so the flip always
    /// ends on one of the two exact rotations.
    /// </summary>
    void FlipPlayerOrientation()
    {
        if (charTransform.localEulerAngles == leftRotation)
        {
            SetOrientationToRight();
        }
        else
        {
            SetOrientationToLeft();
        }
    }

    /// <summary>
    /// The side spotlight moves to the new side only if the other side's light was on, so a light
    /// that is off stays off.
    /// </summary>
    public void SetOrientationToRight()
    {
        charTransform.localEulerAngles = rightRotation;
        
        if(gunSpotlightL.enabled)
        {
            gunSpotlightL.enabled = false;
            gunSpotlightR.enabled = true;
        }

        facingLeft = false;
    }

    public void SetOrientationToLeft()
    {
        charTransform.localEulerAngles = leftRotation;

        if(gunSpotlightR.enabled)
        {
            gunSpotlightR.enabled = false;
            gunSpotlightL.enabled = true;
        }

        facingLeft = true;
    }

    void Sliding()
    {

    }

    /// <summary>
    /// Airborne order: check for a wall cling, move, finish any holster, allow ledge grabs 0.3 s
    /// after take-off, check landing only while falling, then update vertical and horizontal speed.
    /// </summary>
    void Airborne()
    {
        CheckForWallJumping();

        MoveController();

        if (drawingWeapon)
        {
            HolsterWeaponLogic();
        }

        if (jumpTime + .30f < Time.time)
        {
            // Only the ledge on the facing side can be grabbed.
            if (hangColliderRightScript.isEdgeColliding && !facingLeft)
            {
                GrabEdgeWithOffset(hangRightOffset, hangColliderRightScript.otherEdgeCollider.transform);
            }

            if (hangColliderLeftScript.isEdgeColliding && facingLeft)
            {
                GrabEdgeWithOffset(hangLeftOffset, hangColliderLeftScript.otherEdgeCollider.transform);
            }
        }

        if (verticalVelocity < 0f)
        {
            CheckForGroundImpact();
        }


        if ((controller.collisionFlags & CollisionFlags.Above) != 0)
        {
            if (!headBump)
            {
                headBump = true;
                verticalVelocity = 0f;
            }
        }

        // For the first 0.2 s, holding jump keeps vertical speed at jumpPower 7, so a full hold
        // climbs about 1.4 before gravity takes over. Releasing or hitting the ceiling switches to
        // -30 per second squared at once.
        if (jumpTime + .2f > Time.time)
        {
            if ((Inputs.GetKey("space") || Inputs.GetKey(Inputs.keyJump)) && !headBump)
            {
                verticalVelocity = jumpPower;
            }
            else
            {
                verticalVelocity += gravity * 2 * Time.deltaTime;
            }
        }
        else
        {
            verticalVelocity += gravity * 2 * Time.deltaTime;
        }

        // Keyboard air control takes priority over the stick. Either changes speed by 15 per
        // second squared, clamped to ±5.
        if (Inputs.GetKey("d") || Inputs.GetKey("a"))
        {
            if (Inputs.GetKey("d"))
            {
                currentSpeed += airTurnSpeed * Time.deltaTime;
            }
            else if (Inputs.GetKey("a"))
            {
                currentSpeed -= airTurnSpeed * Time.deltaTime;
            }
        }
        else if (Mathf.Abs(horizontalJoystickInput) >= 0.01f)
        {
            currentSpeed += horizontalJoystickInput * airTurnSpeed * Time.deltaTime;
        }
        currentSpeed = Mathf.Clamp(currentSpeed, -maxRunSpeed, maxRunSpeed);
    }

    /// <summary>
    /// Starts hanging: movement stops, the ledge and offset are stored for Hanging, and the current
    /// camera rig position is kept as the one to return to.
    /// </summary>
    void GrabEdgeWithOffset(Vector3 o, Transform t)
    {
        hangColliderPosition = t.position;
        hangOffsetToUse = o;
        properCameraLocation = cameras.localPosition;
        currentSpeed = 0f;
        verticalVelocity = 0f;
        state = State.Hanging;
        AudioWrapper.PostEvent("Player_LedgeGrab", this.gameObject);
        anim.Play("Hang");
    }

    /// <summary>
    /// Slides the player onto the ledge plus offset at 20 units per second. Jump or stick up past
    /// 0.5 climbs; the drop key lets go into a fall.
    /// </summary>
    void Hanging()
    {
        if (myTransform.position != hangColliderPosition + hangOffsetToUse)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, hangColliderPosition + hangOffsetToUse, Time.deltaTime * 20f);
        }

        if (Inputs.GetKeyDown(Inputs.keyJump) || Inputs.GetAxisVertical() > .5f)
        {
            AudioWrapper.PostEvent("Player_PullUp", this.gameObject);
            anim.Play("HangClimbLoose");
            state = State.HangClimbing;
        }
        if (Inputs.GetKeyDown(Inputs.keyDrop))
        {
            anim.Stop("Hang");
            anim.CrossFade("Fall");
            state = State.Airborne;
        }
    }

    /// <summary>
    /// Waits for the climb clip to finish, then places the player 0.9 beside and 1.2 above the
    /// ledge point on the facing side. It walks on if the stick is past 0.3, otherwise it stops in
    /// idle, and the hang clips are switched off.
    /// </summary>
    void HangClimbing()
    {
        if (anim["HangClimbLoose"].normalizedTime < 1f)
        {
            return;
        }

        if (charTransform.localEulerAngles == rightRotation)
        {
            myTransform.position = new Vector3(hangColliderPosition.x, hangColliderPosition.y, 0) + new Vector3(0.9f, 1.2f, 0);
            currentSpeed = maxWalkSpeed;
        }
        else
        {
            myTransform.position = new Vector3(hangColliderPosition.x, hangColliderPosition.y, 0) + new Vector3(-0.9f, 1.2f, 0);

            currentSpeed = -maxWalkSpeed;
        }
        if (Mathf.Abs(horizontalJoystickInput) > 0.3f)
        {
            SetRunningFalse();
            anim.Play("Walk");
            SwitchStateToWalking();
        }
        else
        {
            anim.Play("Idle");
            SetRunningFalse();
            currentSpeed = 0f;
            SwitchStateToIdle();
        }

        anim["HangClimbLoose"].enabled = false;
        anim["Hang"].enabled = false;
    }

    /// <summary>
    /// Eases the camera rig back to properCameraLocation at 8 units per second, then snaps it
    /// exactly.
    /// </summary>
    IEnumerator MoveCameraAfterHangDrop()
    {
        while (cameras.localPosition != properCameraLocation)
        {
            cameras.localPosition = Vector3.MoveTowards(cameras.localPosition, properCameraLocation, Time.deltaTime * 8f);
            yield return null;
        }

        cameras.localPosition = properCameraLocation;
    }

    /// <summary>
    /// Holding camo scrubs the hide clip forward at 7 per second (about 0.14 s to full). Releasing
    /// scrubs it back, and at 0 the hide settings are undone and the matching idle state resumes.
    /// Sounds fire when the clip crosses 0.9 either way.
    /// </summary>
    void Hiding()
    {
        hideAnim.weight = 1f;

        if (Inputs.IsHoldingCamo())
        {
            hideAnim.normalizedTime = Mathf.MoveTowards(hideAnim.normalizedTime, 1f, Time.deltaTime * 7f);

            if (!camoSoundPlayed && hideAnim.normalizedTime > 0.9f)
            {
                camoSoundPlayed = true;
                AudioWrapper.PostEvent("Player_Cloak", this.gameObject);
            }
        }
        else
        {
            if (camoSoundPlayed && hideAnim.normalizedTime < 0.9f)
            {
                camoSoundPlayed = false;
                AudioWrapper.PostEvent("Player_DeCloak", this.gameObject);
            }

            hideAnim.normalizedTime -= Time.deltaTime * 7f;

            if (hideAnim.normalizedTime <= 0)
            {
                LeaveHideStateSettings();

                if (!shieldBroken)
                    forceFieldMesh.gameObject.SetActive(true);

                if (weaponDrawn)
                {
                    EnableWeaponLight();
                    state = State.IdleWithWeapon;
                }
                else
                {
                    state = State.Idle;
                }
            }
        }

        // The shader's camo amount only moves in the second half of the clip: normalizedTime
        // 0.5..1 is remapped to 0..1, so 0.75 gives 0.5.
        var o = Mathf.Clamp(hideAnim.normalizedTime, .5f, 1f);
        o = o - .5f;
        o = o * 2f;

        myMat.SetFloat("_Camo", o);
        blasterMat.SetFloat("_Camo", o);
    }

    /// <summary>
    /// Undoes EnterHideState: the camo camera, hide clip, wall colliders, controller (raising
    /// OnControllerEnabled) and hit colliders are restored. The IgnoreCollision calls from Awake
    /// are issued again after the colliders were switched off and on. The shield mesh and state are
    /// left to the caller.
    /// </summary>
    void LeaveHideStateSettings()
    {
        camoCamera.SetActive(false);
        hideAnim.normalizedTime = 0f;
        hideAnim.enabled = false;

        wallColliderLeft.enabled = true;
        wallColliderRight.enabled = true;

        EnableController();

        hitColliderHead.enabled = true;
        hitColliderBody.enabled = true;

        Physics.IgnoreCollision(controller, coverColliderLeft);
        Physics.IgnoreCollision(controller, coverColliderRight);
        Physics.IgnoreCollision(controller, hitColliderBody);
        Physics.IgnoreCollision(controller, hitColliderHead);
    }

    void EnableController()
    {
        controller.enabled = true;

        if (OnControllerEnabled != null)
        {
            OnControllerEnabled();
        }
    }

    void DisableController()
    {
        controller.enabled = false;

        if (OnControllerDisabled != null)
        {
            OnControllerDisabled();
        }
    }

    /// <summary>
    /// In low cover the aim clip is reset every frame, and aim input pops up into CoverAiming.
    /// Pushing away from the cover leaves it with a tiny speed in that direction. The vault key
    /// either vaults or, if the far side of the cover is occupied, does a takedown over it.
    /// </summary>
    void CoverHiding()
    {
        coverAimAnim.weight = 0f;
        coverAimAnim.enabled = false;

        CheckForEnterRechargeState();

        if (Inputs.ShouldBeAimingWeapon())
        {
            coverAimAnim.enabled = true;
            CoverEnableAiming();
        }

        //Direction commands should be removing you from cover
        if (!facingLeft) // if facing right
        {
            if (horizontalJoystickInput < -0.5f || Inputs.GetKey(Inputs.keyLeft))
            {
                Debug.Log("Left on facing right");

                SetOrientationToRight();

                // The small speed away from the cover carries into the walk state. Stamping
                // leaveCoverTimer blocks camo for 1 s and re-entering cover for 2 s.
                currentSpeed = -0.05f;
                AudioWrapper.PostEvent("Player_MoveOutOfCover", this.gameObject);
                forceFieldMesh.transform.localPosition = forceFieldPositionStand;
                forceFieldMesh.transform.localScale = forceFieldScaleStand;
                anim.CrossFade("Walk");
                leaveCoverTimer = Time.time;
                currentCoverSlotHolder.ReleaseMyClaim(this);
                SwitchStateToWalking();
            }
            
        }

        if (facingLeft) // if facing left
        {
            if (horizontalJoystickInput > .5f || Inputs.GetKey(Inputs.keyRight))
            {
                Debug.Log("Left on facing left");
                SetOrientationToLeft();
                currentSpeed = 0.05f;
                AudioWrapper.PostEvent("Player_MoveOutOfCover", this.gameObject);
                forceFieldMesh.transform.localPosition = forceFieldPositionStand;
                forceFieldMesh.transform.localScale = forceFieldScaleStand;
                anim.CrossFade("Walk");
                currentCoverSlotHolder.ReleaseMyClaim(this);
                leaveCoverTimer = Time.time;
                SwitchStateToWalking();
            }
        }

        // The cover slot holder tracks both sides. Facing left checks its left side, facing right
        // its right side, for an occupant to take down. The claim is released in every vault.
        if (Inputs.GetKeyDown(Inputs.keyVault))
        {
            if (facingLeft) // if facing left
            {
                if (!currentCoverSlotHolder.leftSideFree)
                {
                    currentCoverSlotHolder.leftSideOccupant.SendMessage("ImVaultingOnYouBro");
                    state = State.CoverVaultingTakeDown;
                    // Stamped so CoverVaultingTakeDown can refill the shield 0.9 s into the clip.
                    shotTimer = Time.time;
                    spawnedTakeDownParticle = false;
                    AudioWrapper.PostEvent("Player_TakeDownVault", this.gameObject);
                    anim.Play("CoverVaultTakeDown");
                }
                else
                {
                    state = State.CoverVaulting;
                    AudioWrapper.PostEvent("Player_CoverVault", this.gameObject);
                    anim.Play("CoverVault");
                }
            }
            else
            {
                if (!currentCoverSlotHolder.rightSideFree)
                {
                    currentCoverSlotHolder.rightSideOccupant.SendMessage("ImVaultingOnYouBro");
                    state = State.CoverVaultingTakeDown;
                    shotTimer = Time.time;
                    spawnedTakeDownParticle = false;
                    AudioWrapper.PostEvent("Player_TakeDownVault", this.gameObject);
                    anim.Play("CoverVaultTakeDown");
                }
                else
                {
                    state = State.CoverVaulting;
                    AudioWrapper.PostEvent("Player_CoverVault", this.gameObject);
                    anim.Play("CoverVault");
                }
            }
            currentCoverSlotHolder.ReleaseMyClaim(this);
            forceFieldMesh.transform.localPosition = forceFieldPositionStand;
            forceFieldMesh.transform.localScale = forceFieldScaleStand;
        }
    }

    /// <summary>
    /// During the pop-up clip, the aim pose fades in over its last 30%: at normalizedTime 0.85 the
    /// weight is 0.5. Afterwards the laser, aim and fire are live, releasing aim drops back to
    /// CoverHiding, and the stick leaves cover with the weapon out.
    /// </summary>
    void CoverAiming()
    {
        if (anim.IsPlaying("CoverPopUp"))
        {
            if (anim["CoverPopUp"].normalizedTime > 0.7f)
                coverAimAnim.weight = Mathf.Lerp(0f, 1f, (anim["CoverPopUp"].normalizedTime - 0.7f) / 0.3f);
        }
        else
        {
            laser.enabled = true;
            CastLaserSight();
            coverAimAnim.enabled = true;
            coverAimAnim.weight = 1f;
            // The cover clip runs from level (0) to up (1), so aim below level holds level.
            if (Inputs.controlType != Inputs.ControlType.WindowsKeyboard)
            {
                // On a gamepad this reduces to clamp(-v): v = -0.5 gives 0.5 and v = -1 gives 1.
                coverAimAnim.normalizedTime = Mathf.Clamp(1f - (Inputs.GetRightAxisVertical() + 1f), 0f, 1f);
            }
            else
            {

                var zDest = myTransform.position.y + 0.7f; // Magic number
                var xDis = Mathf.Abs(PCMouseCursor.instance.p.x - myTransform.position.x);
                var yDis = PCMouseCursor.instance.p.y - zDest;
                // With the mouse the raw angle in radians is used directly: 0.5 rad (about 29°)
                // gives 0.5, anything past 1 rad (about 57°) holds 1, and below level holds 0.
                var angle = Mathf.Atan(yDis / xDis);
                coverAimAnim.normalizedTime = Mathf.Clamp(angle, 0f, 1f);
            }

            CheckForWeaponInputs();

            if (!Inputs.ShouldBeAimingWeapon())
            {
                CoverDisableAiming();
            }

            // Only the stick leaves cover while aiming. The aim clip is re-enabled at full weight
            // so the armed walk has an aim pose.
            if (!facingLeft && horizontalJoystickInput < -0.5f)
            {
                currentCoverSlotHolder.ReleaseMyClaim(this);
                coverAimAnim.weight = 0f;
                coverAimAnim.enabled = false;
                forceFieldMesh.transform.localPosition = forceFieldPositionStand;
                forceFieldMesh.transform.localScale = forceFieldScaleStand;
                SetOrientationToRight();
                currentSpeed = -0.05f;
                anim.CrossFade("Walk");
                weaponAimAnim.enabled = true;
                weaponAimAnim.weight = 1f;
                SwitchStateToWalking();
            }
            else if (facingLeft && horizontalJoystickInput > 0.5f)
            {
                currentCoverSlotHolder.ReleaseMyClaim(this);
                coverAimAnim.weight = 0f;
                coverAimAnim.enabled = false;
                forceFieldMesh.transform.localPosition = forceFieldPositionStand;
                forceFieldMesh.transform.localScale = forceFieldScaleStand;
                SetOrientationToLeft();
                currentSpeed = 0.05f;
                anim.CrossFade("Walk");
                weaponAimAnim.enabled = true;
                weaponAimAnim.weight = 1f;
                SwitchStateToWalking();
            }
        }

        // Rebuilds the flattened barrel and draws the aim ray in the editor only, without firing.
        rotatedGunBarrel.position = new Vector3(gunBarrel.position.x, gunBarrel.position.y, 0f);

        Vector3 dir;

        if (charTransform.localEulerAngles == rightRotation)
        {
            rotatedGunBarrel.eulerAngles = new Vector3(gunBarrel.eulerAngles.x, -90f, gunBarrel.eulerAngles.z);
            dir = rotatedGunBarrel.TransformDirection(Vector3.back) * 10f;
        }
        else
        {
            rotatedGunBarrel.eulerAngles = new Vector3(gunBarrel.eulerAngles.x, 90f, gunBarrel.eulerAngles.z);
            dir = rotatedGunBarrel.TransformDirection(Vector3.back) * 10f;
        }

        Debug.DrawRay(rotatedGunBarrel.position, dir, Color.red);
    }

    /// <summary>
    /// When the vault clip ends, the player is moved 2.2 units over the cover in the facing
    /// direction. Both cover contact flags are cleared so walking does not re-enter the cover at
    /// once, and walking resumes in jog.
    /// </summary>
    void CoverVaulting()
    {
        if (anim.IsPlaying("CoverVault"))
        {
        }
        else
        {
            anim.Play("Jog");
            if (charTransform.localEulerAngles == rightRotation)
            {
                myTransform.position = new Vector3(myTransform.position.x + 2.2f, myTransform.position.y, myTransform.position.z);
            }
            else
            {
                myTransform.position = new Vector3(myTransform.position.x - 2.2f, myTransform.position.y, myTransform.position.z);
            }
            coverColliderLeftScript.isColliding = false;
            coverColliderRightScript.isColliding = false;
            SwitchStateToWalking();
            cameraScript.enabled = true;
        }
    }

    /// <summary>
    /// Like CoverVaulting, but 0.9 s into the takedown clip the shield is restored if broken,
    /// energy and health are refilled, and the ground particle plays once.
    /// </summary>
    void CoverVaultingTakeDown()
    {
        if (anim.IsPlaying("CoverVaultTakeDown"))
        {
            if (shotTimer + 0.9f < Time.time && !spawnedTakeDownParticle)
            {
                if (shieldBroken)
                {
                    ReApplyShields();
                }
                energy = energyOnStart;
                health = healthOnStart;
                Instantiate(particleTakeDownGround, handSlot.position, Quaternion.identity);
                spawnedTakeDownParticle = true;
                AudioWrapper.PostEvent("Player_TakeDownRip", this.gameObject);
            }
        }
        else
        {
            anim.Play("Jog");
            if (charTransform.localEulerAngles == rightRotation)
            {
                myTransform.position = new Vector3(myTransform.position.x + 2.2f, myTransform.position.y, myTransform.position.z);
            }
            else
            {
                myTransform.position = new Vector3(myTransform.position.x - 2.2f, myTransform.position.y, myTransform.position.z);
            }
            coverColliderLeftScript.isColliding = false;
            coverColliderRightScript.isColliding = false;
            SwitchStateToWalking();
            cameraScript.enabled = true;
        }
    }

    /// <summary>
    /// Pops up from low cover with the weapon snapped straight into the hand, with no draw
    /// sequence. The aim starts at 0.2 and the shield switches to the crouch-aim shape.
    /// </summary>
    void CoverEnableAiming()
    {
        if (anim.IsPlaying("Cover"))
        {
            anim.Stop();
        }
        anim.Play("CoverPopUp");
        coverAimAnim.normalizedTime = 0.2f;
        weapon.parent = handSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
        state = State.CoverAiming;
        forceFieldMesh.transform.localPosition = forceFieldPositionCrouchAim;
        forceFieldMesh.transform.localScale = forceFieldScaleCrouchAim;

        AudioWrapper.PostEvent("Player_WeaponLaserSight", this.gameObject);
    }

    /// <summary>
    /// Enters cover aiming without the pop-up clip or sound, for arriving in cover with the weapon
    /// already out.
    /// </summary>
    void CoverEnableAimingWeaponDrawn()
    {

        coverAimAnim.normalizedTime = 0.2f;
        weapon.parent = handSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
        state = State.CoverAiming;
        forceFieldMesh.transform.localPosition = forceFieldPositionCrouchAim;
        forceFieldMesh.transform.localScale = forceFieldScaleCrouchAim;

    }

    void CoverLeaveAiming()
    {

    }

    /// <summary>
    /// Drops from cover aiming back to hiding. Every clip is stopped, the laser and aim are turned
    /// off, the weapon goes to the thigh and the pop-down clip plays.
    /// </summary>
    void CoverDisableAiming()
    {
        anim.Stop();
        laser.enabled = false;
        coverAimAnim.weight = 0f;
        coverAimAnim.enabled = false;
        weapon.parent = theighSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
        anim.Play("CoverPopDown");
        state = State.CoverHiding;
        forceFieldMesh.transform.localPosition = forceFieldPositionCrouch;
        forceFieldMesh.transform.localScale = forceFieldScaleCrouch;
    }

    /// <summary>
    /// Sends "IWantToStabYou" to every collider within 2 units, including the player's own.
    /// DontRequireReceiver keeps objects without that method from raising errors. StabMeThenBro is
    /// the public entry that starts the takedown.
    /// </summary>
    void CheckForSilentKilling()
    {
        if (Inputs.GetKeyDown(Inputs.keyTakeDown))
        {
            cols = Physics.OverlapSphere(myTransform.position, 2f);

            foreach (var c in cols)
            {
                c.SendMessage("IWantToStabYou", this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private Collider[] cols;

    /// <summary>
    /// Records where the enemy stands and stops the player. The rear takedown also starts its clip
    /// and stamps shotTimer for the refill timing in SilentKilling.
    /// </summary>
    public void StabMeThenBro(bool frontal, float en)
    {
        state = State.SilentKilling;
        if (frontal)
        {
            takeDownEnemyXPosition = en;
            takeDownFrontal = true;
        }
        else
        {
            takeDownEnemyXPosition = en;
            takeDownFrontal = false;
            AudioWrapper.PostEvent("Player_TakeDownBehind", this.gameObject);
            anim.Play("TakeDownBehind");
            shotTimer = Time.time;
            spawnedTakeDownParticle = false;
        }

        currentSpeed = 0;
    }

    /// <summary>
    /// Rear takedown: slides to 0.75 units behind the enemy at 4 per second. At 1.25 s it plays the
    /// side-matched particle and restores shield, energy and health once. When the clip ends it
    /// returns to idle.
    /// </summary>
    void SilentKilling()
    {
        if (takeDownFrontal)
        {

        }
        else
        {
            var d = 0.75f;

            if (facingLeft)
                d = -0.75f;

            if (myTransform.position.x != takeDownEnemyXPosition - d)
            {
                float x = Mathf.MoveTowards(myTransform.position.x, takeDownEnemyXPosition - d, Time.deltaTime * 4f);
                myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);
            }

            if (shotTimer + 1.25f < Time.time && !spawnedTakeDownParticle)
            {
                if (facingLeft)
                    Instantiate(particleTakeDownLeft, handSlot.position, Quaternion.identity);
                else
                    Instantiate(particleTakeDownRight, handSlot.position, Quaternion.identity);

                if (shieldBroken)
                {
                    ReApplyShields();
                }
                energy = energyOnStart;
                health = healthOnStart;
                spawnedTakeDownParticle = true;
                AudioWrapper.PostEvent("Player_TakeDownRip", this.gameObject);
            }
            if (!anim.IsPlaying("TakeDownBehind"))
            {
                anim.CrossFade("Idle");
                SwitchStateToIdle();
            }
        }
    }

    /// <summary>
    /// Walking always restores the standing capsule first. The weapon flag then picks the armed or
    /// unarmed walk state.
    /// </summary>
    void SwitchStateToWalking()
    {
        SetControllerSizeStandard();

        if (!weaponDrawn)
        {
            state = State.Walking;
        }
        else
        {
            state = State.WalkingWithWeapon;
        }
    }

    /// <summary>
    /// One shot: passes the cooldown, switches sights if the laser is off, marks noise and plays
    /// the sound and barrel flash, then raycasts 500 units along the barrel. The hit gets
    /// BlasterHit with [damage, x, y] and an impact effect by tag. The muzzle flash is angled to
    /// the aim, and the coroutine waits out the recoil clip.
    /// </summary>
    public IEnumerator FireWeapon()
    {
        if (energy > -1)
        {
            if (UserData.canShoot && shotTimer + timeBetweenShots < Time.time)
            {
                shotTimer = Time.time;

                if (!laser.enabled)
                {
                    ToggleFlashLight();
                }

                StartCoroutine(EmitWeaponSound());

                AudioWrapper.PostEvent("Player_WeaponFire", gunAudioSource);

                if (AudioWrapper.notUsingWwise) {
                    gunAudioSource.audio.clip = gunFireSound;
                    gunAudioSource.audio.Play();
                }

                StartCoroutine(BarrelFlash());

                // The barrel copy is flattened to z 0 and yawed to ±90°. Its local back axis then
                // points along +X facing right and −X facing left, keeping the barrel's pitch, so
                // the ray stays in the gameplay plane.
                rotatedGunBarrel.position = new Vector3(gunBarrel.position.x, gunBarrel.position.y, 0f);

                Vector3 dir;

                if (charTransform.localEulerAngles == rightRotation)
                {
                    rotatedGunBarrel.eulerAngles = new Vector3(gunBarrel.eulerAngles.x, -90f, gunBarrel.eulerAngles.z);
                    dir = rotatedGunBarrel.TransformDirection(Vector3.back) * 10f;
                }
                else
                {
                    rotatedGunBarrel.eulerAngles = new Vector3(gunBarrel.eulerAngles.x, 90f, gunBarrel.eulerAngles.z);
                    dir = rotatedGunBarrel.TransformDirection(Vector3.back) * 10f;
                }

                Debug.DrawRay(rotatedGunBarrel.position, dir, Color.red);

                // The layer mask passed here matches CastLaserSight, so shots and laser hit the
                // same layers. The result goes into the shared hit field.
                if (Physics.Raycast(rotatedGunBarrel.position, dir, out hit, 500.0f, -22533))
                {
                    float[] tempStorage = new float[3];
                    tempStorage[0] = blasterDamage;
                    tempStorage[1] = hit.point.x;
                    tempStorage[2] = hit.point.y;

                    hit.collider.SendMessage("BlasterHit", tempStorage, SendMessageOptions.DontRequireReceiver);

                    // The impact effect is turned so its local left axis points back along the
                    // shot, toward the gun.
                    if (hit.collider.gameObject.tag == "Enemy")
                        Instantiate(gunImpactEffect_Sparks, hit.point, Quaternion.FromToRotation(Vector3.left, -dir));
                    else
                        Instantiate(gunImpactEffect_Rock, hit.point, Quaternion.FromToRotation(Vector3.left, -dir));
                }

                spawnedMuzzleFlash = Instantiate(muzzleFlash, flashPoint.position, Quaternion.identity) as GameObject;
                spawnedMuzzleFlash.transform.parent = flashPoint;

                if (state == State.CoverAiming)
                {
                    if (charTransform.localEulerAngles == rightRotation)
                    {
                        spawnedMuzzleFlash.GetComponent<ParticleSystem>().startRotation = anim["CoverAim"].normalizedTime * -60 * Mathf.Deg2Rad;
                    }
                    else
                    {
                        spawnedMuzzleFlash.transform.particleSystem.startRotation = ((anim["CoverAim"].normalizedTime * 60) + 190) * Mathf.Deg2Rad;
                    }

                    anim.Play("CoverShoot");
                    while (anim.IsPlaying("CoverShoot"))
                    {

                        yield return null;
                    }
                }
                else
                {
                    // Muzzle tilt is (2n − 1) × 60° for aim n: n = 0.5 gives 0°, n = 1 gives 60°
                    // and n = 0 gives −60°. Facing left it is mirrored and offset by 190°.
                    if (charTransform.localEulerAngles == rightRotation)
                    {
                        spawnedMuzzleFlash.GetComponent<ParticleSystem>().startRotation = ((weaponAimAnim.normalizedTime * 2f) - 1f) * 60 * Mathf.Deg2Rad;
                    }
                    else
                    {
                        spawnedMuzzleFlash.transform.particleSystem.startRotation = (((weaponAimAnim.normalizedTime * 2f) - 1f) * -60 + 190) * Mathf.Deg2Rad;
                    }

                    anim.Play("WeaponShoot");
                    while (anim.IsPlaying("WeaponShoot"))
                    {

                        yield return null;
                    }
                }
            }
        }
        else
        {
            AudioWrapper.PostEvent("Player_WeaponBroken", gunAudioSource);

            if (AudioWrapper.notUsingWwise)
            {
                gunAudioSource.audio.clip = gunErrorSound;
                gunAudioSource.audio.Play();
            }
        }
    }

    /// <summary>
    /// Dims the laser sight and blocks firing for timeBetweenShots, then restores both.
    /// </summary>
    IEnumerator PowerCycleGun()
    {
        firingWeapon = true;
        laserSightMat.SetColor("_TintColor", new Color(2, 2, 2, 0.01f));
        yield return new WaitForSeconds(timeBetweenShots);
        laserSightMat.SetColor("_TintColor", new Color(2, 2, 2, 0.18823f));
        firingWeapon = false;
    }

    /// <summary>
    /// Lights the barrel and its environment light for 0.1 s.
    /// </summary>
    IEnumerator BarrelFlash()
    {
        barrelLight.enabled = true;
        barrelLightEnv.enabled = true;
        yield return new WaitForSeconds(0.1f);
        barrelLight.enabled = false;
        barrelLightEnv.enabled = false;
    }

    /// <summary>
    /// Shows the light that matches the flashlight preference: the flashlight with its cone,
    /// collider, line caster and the side spotlight for the facing, or the laser sight.
    /// </summary>
    void EnableWeaponLight()
    {
        if (flashlight)
        {
            AudioWrapper.PostEvent("Player_WeaponFlashlight", this.gameObject);

            gunSpotlight.enabled = true;
            gunLightCone.SetActive(true);
            flashlightColllider.SetActive(true);
            flashlightLineCaster.SetActive(true);

            if (facingLeft)
                gunSpotlightL.enabled = true;
            else
                gunSpotlightR.enabled = true;
        }
        else
        {
            AudioWrapper.PostEvent("Player_WeaponLaserSight", this.gameObject);
            laser.enabled = true;
        }

    }

    /// <summary>
    /// Turns off every weapon light, the laser and the flashlight's collider and line caster,
    /// whatever the preference.
    /// </summary>
    void DisableWeaponLight()
    {
        gunSpotlight.enabled = false;
        gunLightCone.SetActive(false);
        gunSpotlightL.enabled = false;
        gunSpotlightR.enabled = false;
        flashlightColllider.SetActive(false);
        flashlightLineCaster.SetActive(false);
        laser.enabled = false;
    }
    
    /// <summary>
    /// Acid hit for 0.5. The splash faces from the player toward the hit, never downward. With the
    /// shield up it goes through ForceFieldHit; otherwise health loses 0.5 × 0.3 = 0.15, with front
    /// or back decided by which side the hit is on relative to facing.
    /// </summary>
    void HitBySlugAcid(Vector3 hitPos)
    {
        var f = new float[4];
        f[0] = 0.5f;
        f[1] = hitPos.x;
        f[2] = hitPos.y;
        f[3] = hitPos.z;

        var dir = Vector3.Normalize(hitPos - myTransform.position);
        dir.y = Mathf.Clamp(dir.y, 0f, 1f);
        Instantiate(acidImpactEffect, hitPos, Quaternion.FromToRotation(Vector3.left, dir));

        if (!shieldBroken)
        {
            AudioWrapper.PostEvent("SlugProjectile_HitPlayerShield", this.gameObject);
            ForceFieldHit(f);
        }
        else
        {
            AudioWrapper.PostEvent("SlugProjectile_HitPlayer", this.gameObject);
            if (health > 0)
            {
                headShot = false;
                damageTaken = f[0];
                AudioWrapper.PostEvent("Player_HitInHead", this.gameObject);

                if (AudioWrapper.notUsingWwise)
                    PlayGunHitSound();

                if (f[1] > transform.position.x && charTransform.localEulerAngles == rightRotation || f[1] < transform.position.x && charTransform.localEulerAngles == leftRotation)
                {
                    ShotInTheFront();
                }
                else
                {
                    ShotInTheBack();
                }
            }
        }
    }

    /// <summary>
    /// Debris hit for 0.5, placed 2 above the player. Its x equals the player's own, so neither
    /// front test holds and an unshielded hit always resolves as a back hit.
    /// </summary>
    public void HitByFallingCyberDebris()
    {
        Debug.Log("Samus was hit by debris");

        var f = new float[4];
        f[0] = 0.5f;
        f[1] = myTransform.position.x;
        f[2] = myTransform.position.y + 2f;
        f[3] = myTransform.position.z;

        if (!shieldBroken)
        {
            ForceFieldHit(f);
        }
        else if (health > 0)
        {
            headShot = false;
            damageTaken = f[0];
            AudioWrapper.PostEvent("Player_HitInHead", this.gameObject);

            if (AudioWrapper.notUsingWwise)
                PlayGunHitSound();

            if (f[1] > transform.position.x && charTransform.localEulerAngles == rightRotation || f[1] < transform.position.x && charTransform.localEulerAngles == leftRotation)
            {
                ShotInTheFront();
            }
            else
            {
                ShotInTheBack();
            }
        }

    }

    public void FallInCyberBossFight()
    {
        StartCoroutine(FallInBossFight());
    }

    /// <summary>
    /// Death-style fall: the fall clip matches the facing, and the controller falls under plain
    /// gravity for 0.4 s before the screen fades. The state stays NIS throughout.
    /// </summary>
    IEnumerator FallInBossFight()
    {
        state = State.NIS;

        if (facingLeft)
        {
            anim.Play("DieFallForward", PlayMode.StopAll);
        }
        else
        {
            anim.Play("DieFallBackward", PlayMode.StopAll);
        }

        float time = Time.time;

        verticalVelocity = 0f;

        while (time + 0.4f > Time.time)
        {
            verticalVelocity += gravity * Time.deltaTime;
            MoveController();
            yield return null;

        }

        FadeInOut.instance.FadeOut(1f);
    }

    /// <summary>
    /// Ignored once Dead. With the shield up it goes through ForceFieldHit; otherwise damage
    /// doubles as a headshot, so a payload of 0.5 costs 1 × 0.5 = 0.5 health.
    /// </summary>
    void BlasterHitHead(float[] data)
    {
        if (state != State.Dead)
        {
            if (!shieldBroken)
            {
                ForceFieldHit(data);
            }
            else if (health > 0)
            {
                headShot = true;
                damageTaken = data[0] * 2;
                AudioWrapper.PostEvent("Player_HitInHead", this.gameObject);

                if (AudioWrapper.notUsingWwise)
                    PlayGunHitSound();

                if (data[1] > transform.position.x && charTransform.localEulerAngles == rightRotation || data[1] < transform.position.x && charTransform.localEulerAngles == leftRotation)
                {
                    ShotInTheFront();
                }
                else
                {
                    ShotInTheBack();
                }
            }
        }
    }

    /// <summary>
    /// Body version of BlasterHitHead: the same doubling, but not a headshot, so a payload of 0.5
    /// costs 1 × 0.3 = 0.3 health.
    /// </summary>
    void BlasterHitBody(float[] data)
    {
        if (state != State.Dead)
        {
            if (!shieldBroken)
            {
                ForceFieldHit(data);
            }
            else
            if (health > 0)
            {
                headShot = false;
                damageTaken = data[0] * 2;
                AudioWrapper.PostEvent("Player_HitInBody", this.gameObject);

                if (AudioWrapper.notUsingWwise)
                    PlayGunHitSound();

                if (data[1] > transform.position.x && charTransform.localEulerAngles == rightRotation || data[1] < transform.position.x && charTransform.localEulerAngles == leftRotation)
                {
                    ShotInTheFront();
                }
                else
                {
                    ShotInTheBack();
                }
            }
        }
    }

    void PlayGunHitSound()
    {
        // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1
        // with even odds.
        int i = UnityEngine.Random.Range(0, 2);
        if (i == 0)
        {
            audio.clip = gunHitSound1;
        }
        else
        {
            audio.clip = gunHitSound2;
        }
        audio.Play();
    }

    public void ForceFieldHit(float[] data)
    {
        StartCoroutine(ForceFieldHitCoroutine(data));
    }

    /// <summary>
    /// Shield hit at 80% of the payload, further scaled by TakeDamage (0.7 unless headShot). If
    /// energy remains, the ripple starts at the hit point relative to the shield and decays from 10
    /// at 40 per second, about 0.25 s. If another hit raised _Modulator meanwhile, the mesh stays
    /// visible for that ripple.
    /// </summary>
    IEnumerator ForceFieldHitCoroutine(float[] data)
    {
        damageTaken = data[0] * 0.8f;

        TakeDamage(true);

        if (energy > 0)
        {
            visibleForceFieldMesh.enabled = true;

            Vector3 hitPoint = new Vector3(data[1] - forceFieldMesh.transform.position.x, data[2] - forceFieldMesh.transform.position.y, -0.5f);

            forceField.SetVector("_HitPoint", hitPoint);
            forceField.SetFloat("_Modulator", 10f);

            var sine = 10f;

            while (sine != 0f)
            {
                sine = Mathf.MoveTowards(sine, 0f, Time.deltaTime * 40f);

                forceField.SetFloat("_Modulator", sine);

                yield return null;
            }

            if (forceField.GetFloat("_Modulator") == 0)
            {
                visibleForceFieldMesh.enabled = false;
            }
        }

    }

    /// <summary>
    /// A front hit only reacts when it kills, falling backwards. Surviving front hits play no
    /// reaction clip.
    /// </summary>
    void ShotInTheFront()
    {
        TakeDamage(true);

        if (health <= 0)
        {
            TriggerDeathFallBack();
        }
    }

    /// <summary>
    /// A back hit that kills falls forwards. A survived back hit plays a random chest or head
    /// reaction.
    /// </summary>
    void ShotInTheBack()
    {
        TakeDamage(true);

        if (health <= 0)
        {
            TriggerDeathFallForward();
        }
        else
        {
            if (!headShot)
                PlayShotChestBackAnim();
            else
                PlayShotHeadBackAnim();
        }
    }

    /// <summary>
    /// Crouched deaths use the cover clips; standing deaths pick headshot or plain falls with
    /// sound. The animated model is unparented so the death clip is no longer moved by the player
    /// transform, and Die finishes the sequence.
    /// </summary>
    void TriggerDeathFallForward()
    {
        laser.enabled = false;
        if (crouching)
        {
            if (!headShot)
            {
                anim.Play("CoverDie", PlayMode.StopAll);
            }
            else
            {
                Instantiate(headExplodeEffect, hitColliderHead.transform.position, Quaternion.identity);
                anim.Play("CoverDieHeadShot", PlayMode.StopAll);
            }
        }
        else
        {
            if (!headShot)
            {
                AudioWrapper.PostEvent("Player_DieFallForward", this.gameObject);
                anim.Play("DieFallForward", PlayMode.StopAll);
            }
            else
            {
                AudioWrapper.PostEvent("Player_DieFallForwardHeadShot", this.gameObject);
                Instantiate(headExplodeEffect, hitColliderHead.transform.position, Quaternion.identity);
                anim.Play("DieHeadShotFallForward", PlayMode.StopAll);
            }
        }

        anim.transform.parent = null;
        state = State.NIS;
        StartCoroutine(Die());
    }

    /// <summary>
    /// Backward counterpart of TriggerDeathFallForward with the same crouch and headshot choices.
    /// </summary>
    void TriggerDeathFallBack()
    {
        laser.enabled = false;
        if (crouching)
        {
            if (!headShot)
            {
                anim.Play("CoverDie", PlayMode.StopAll);
            }
            else
            {
                Instantiate(headExplodeEffect, hitColliderHead.transform.position, Quaternion.identity);
                anim.Play("CoverDieHeadShot", PlayMode.StopAll);
            }
        }
        else
        {
            if (!headShot)
            {
                AudioWrapper.PostEvent("Player_DieFallBackward", this.gameObject);
                anim.Play("DieFallBackward", PlayMode.StopAll);
            }
            else
            {
                AudioWrapper.PostEvent("Player_DieFallBackwardHeadShot", this.gameObject);
                Instantiate(headExplodeEffect, hitColliderHead.transform.position, Quaternion.identity);
                anim.Play("DieHeadShotFallBackward", PlayMode.StopAll);
            }
        }

        anim.transform.parent = null;
        state = State.NIS;
        StartCoroutine(Die());
    }

    /// <summary>
    /// Two seconds after the fall, the screen fades out and the global listener volume drops at 1
    /// per second (full volume to silence in 1 s). Only then does the state become Dead, which
    /// enables the reload prompt.
    /// </summary>
    IEnumerator Die()
    {
        yield return new WaitForSeconds(2f);
        FadeInOut.instance.FadeOut(1f);
        while (AudioListener.volume != 0)
        {
            AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 0f, Time.deltaTime);
            yield return null;
        }
        state = State.Dead;
    }

    /// <summary>
    /// The activate key reloads the save. The intro flag is cleared and camo on both materials is
    /// reset before loading.
    /// </summary>
    void Dead()
    {
        if (Inputs.GetKeyDown(Inputs.keyActivate))
        {
            wakingUp = false;

            myMat.SetFloat("_Camo", 0);
            blasterMat.SetFloat("_Camo", 0);
            SaveManager.Load();
        }
    }

    void PlayShotChestFrontAnim()
    {

        // Random.Range(0, 10) gives 0..9, so the ≥ 5 test picks each clip half the time.
        var num = UnityEngine.Random.Range(0, 10);

        if (num >= 5)
        {
            anim.Play("HitBody1");
        }
        else
        {
            anim.Play("HitBody2");
        }
    }

    void PlayShotChestBackAnim()
    {

        var num = UnityEngine.Random.Range(0, 10);

        if (num >= 5)
        {
            anim.Play("HitBody1");
        }
        else
        {
            anim.Play("HitBody2");
        }
    }

    void PlayShotHeadFrontAnim()
    {

        var num = UnityEngine.Random.Range(0, 10);

        if (num >= 5)
        {
            anim.Play("HitHead1");
        }
        else
        {
            anim.Play("HitHead2");
        }
    }

    void PlayShotHeadBackAnim()
    {

        var num = UnityEngine.Random.Range(0, 10);

        if (num >= 5)
        {
            anim.Play("HitHead1");
        }
        else
        {
            anim.Play("HitHead2");
        }
    }

    /// <summary>
    /// Continuous damage at 0.2 per second of contact. It ignores headShot while shielded (energy 1
    /// breaks after 5 s) and uses it afterwards (0.06 per second normally). Health is clamped at 0,
    /// and reaching exactly 0 triggers the forward death and an achievement. The ripple's hit point
    /// has its height doubled.
    /// </summary>
    public void TakeMushroomDamage(Vector3 pos)
    {
        if (state != State.NIS && state != State.Dead)
        {
            Vector3 hitPoint = new Vector3(pos.x - forceFieldMesh.transform.position.x, (pos.y - forceFieldMesh.transform.position.y) * 2, -0.5f);

            forceField.SetVector("_HitPoint", hitPoint);
            damageTaken = 0.2f * Time.deltaTime;

            lastTimeDamageWasTaken = Time.time;

            if (shieldBroken)
            {
                if (headShot)
                    health -= damageTaken * 0.5f;
                else
                    health -= damageTaken * 0.3f;

                if (health < 0)
                    health = 0;
            }
            else
            {
                var num = damageTaken;
                energy -= num;

                if (energy <= 0)
                {
                    energy = 0;
                    StartCoroutine(BreakShields());
                }
            }
            if (health == 0)
            {
                headShot = false;
                anim.transform.parent = null;
                state = State.NIS;
                anim.Play("DieFallForward", PlayMode.StopAll);
                StartCoroutine(Die());
                Achievements.GrantAchivement("Fungacide");
            }
        }


    }

    /// <summary>
    /// Shows the shield continuously for a sustained attack, with a fixed modulator of 2 and the
    /// hit point far off at z −100. EndMushroomShieldAttack hides it again.
    /// </summary>
    public void StartMushroomShieldAttack()
    {
        forceField.SetVector("_HitPoint", new Vector4(0f, 0f, -100f, 0f));
        forceField.SetFloat("_Modulator", 2f);
        visibleForceFieldMesh.enabled = true;
    }

    public void EndMushroomShieldAttack()
    {
        visibleForceFieldMesh.enabled = false;
    }

    /// <summary>
    /// Knockdown for 0.6 damage with no shield-hit sound. Hide and any drawn weapon are dropped
    /// instantly. The fall clip starts 20% in: forward if the enemy faces the same way as the
    /// player, backward if they face each other. A survivor lies down for 1 s through PounceHit;
    /// otherwise Die runs.
    /// </summary>
    public void HitByPounce(bool enemyFacingLeft)
    {
        knockedOverByDroid = true;

        if (hideAnim.enabled)
        {
            LeaveHideStateSettings();
        }
        if (weaponAimAnim.enabled)
        {
            HolsterWeaponSimple();
        }

        headShot = false;

        damageTaken = 0.3f * 2;

        TakeDamage(false);

        if (enemyFacingLeft)
        {
            if (facingLeft)
            {
                tackleAnimName = "DieFallForward";
            }
            else
            {
                tackleAnimName = "DieFallBackward";
            }
        }
        else
        {
            if (facingLeft)
            {
                tackleAnimName = "DieFallBackward";
            }
            else
            {
                tackleAnimName = "DieFallForward";
            }
        }

        anim.Play(tackleAnimName);
        anim[tackleAnimName].normalizedTime = 0.2f;

        if (health > 0)
        {
            jumpTime = Time.time;
            state = State.PounceHit;
        }
        else
        {
            anim.transform.parent = null;
            state = State.NIS;
            StartCoroutine(Die());
        }

    }

    /// <summary>
    /// Clears camo and undoes hiding unconditionally before applying the pounce knockdown.
    /// </summary>
    public void HitByTackle(bool enemyFacingLeft)
    {
        AudioWrapper.PostEvent("DomDroid_Impact", this.gameObject);
        myMat.SetFloat("_Camo", 0);
        blasterMat.SetFloat("_Camo", 0);

        LeaveHideStateSettings();
        HitByPounce(enemyFacingLeft);
    }

    /// <summary>
    /// One second after the knockdown the get-up clip matching the fall plays, then the player
    /// returns to Idle when it finishes.
    /// </summary>
    void PounceHit()
    {
        if (knockedOverByDroid)
        {
            if (jumpTime + 1f < Time.time)
            {
                knockedOverByDroid = false;
                if (tackleAnimName == "DieFallForward")
                {
                    anim.Play("GetUpFromFront");
                }
                else
                {
                    anim.Play("GetUpFromBack");
                }
            }
        }
        else
        {
            if (!anim.IsPlaying("GetUpFromFront") && !anim.IsPlaying("GetUpFromBack"))
            {
                anim.CrossFade("Idle");
                state = State.Idle;
            }
        }
    }

    /// <summary>
    /// Releases any cover claim, restores normal time, clears camo and hiding and holsters
    /// instantly, then applies 2 damage. With the shield up that takes 1.4 energy, otherwise 0.6
    /// health. A survivor is stunned with glitch particles; otherwise the fall direction follows
    /// the relative facing.
    /// </summary>
    public void GrabbedByGlitchDroid(bool enemyFacingLeft)
    {
        if (currentCoverSlotHolder != null)
        {
            currentCoverSlotHolder.ReleaseMyClaim(this);
        }
        Time.timeScale = 1f;
        myMat.SetFloat("_Camo", 0);
        blasterMat.SetFloat("_Camo", 0);

        LeaveHideStateSettings();
        HolsterWeaponSimple();

        damageTaken = 2f;

        TakeDamage(false);

        if (health <= 0)
        {
            if (facingLeft && enemyFacingLeft || !facingLeft && !enemyFacingLeft)
            {
                TriggerDeathFallForward();
            }
            else
            {
                TriggerDeathFallBack();
            }
        }
        else
        {
            glitchParticle.emissionRate = 100;
            anim.CrossFade("HitByGlitchBomb");
            state = State.Stunned;
        }
    }

    /// <summary>
    /// Shield up: energy loses damageTaken, or 70% of it if not a headshot. At 0 energy the shield
    /// breaks, and damage beyond the remaining energy does not carry into health. Shield down:
    /// health loses 50% (headshot) or 30%, clamped at 0. Every call restarts the shield-reapply
    /// delay.
    /// </summary>
    void TakeDamage(bool shouldPlayAudio)
    {
        lastTimeDamageWasTaken = Time.time;
        if (shieldBroken)
        {
            if (headShot)
                health -= damageTaken * 0.5f;
            else
                health -= damageTaken * 0.3f;

            if (health < 0)
                health = 0;
        }
        else
        {
            float num;
            if (headShot)
                num = damageTaken;
            else
                num = damageTaken * 0.7f;

            energy -= num;

            if (energy <= 0)
            {
                AudioWrapper.PostEvent("Player_ForceFieldBroken", this.gameObject);

                if (AudioWrapper.notUsingWwise)
                {
                    audio.clip = forceFieldBreakSound;
                    audio.Play();
                }

                energy = 0;
                StartCoroutine(BreakShields());
            }
            else if (shouldPlayAudio)
            {
                AudioWrapper.PostEvent("Player_ForceFieldDamaged", this.gameObject);

                if (AudioWrapper.notUsingWwise)
                {
                    audio.clip = forceFieldHitSound;
                    audio.Play();
                }
            }
        }
    }

    /// <summary>
    /// Marks the shield broken at once, flashes the whole shield for 0.1 s, then hides it and
    /// spawns the shatter effect.
    /// </summary>
    IEnumerator BreakShields()
    {
        shieldBroken = true;
        GlitchScreenEffect.instance.PlayShieldBreak();
        visibleForceFieldMesh.enabled = true;
        Vector3 hitPoint = new Vector3(0f, 0f, -100f);

        forceField.SetVector("_HitPoint", hitPoint);
        forceField.SetFloat("_Modulator", 2f);

        yield return new WaitForSeconds(0.1f);
        forceField.SetFloat("_Modulator", 2f);
        visibleForceFieldMesh.enabled = false;
        forceFieldMesh.gameObject.SetActive(false);

        Instantiate(shieldShatter, transform.position, Quaternion.identity);
    }

    /// <summary>
    /// Removes the shield silently, without the break effect or touching energy.
    /// </summary>
    void DisableShields()
    {
        shieldBroken = true;
        forceFieldMesh.gameObject.SetActive(false);
    }

    /// <summary>
    /// Brings the shield back at 10% energy. Update's regeneration refills the rest: at
    /// shieldRechargeSpeed 1, from 0.1 to 1 takes 45 s.
    /// </summary>
    void ReApplyShields()
    {
        AudioWrapper.PostEvent("Player_ForceFieldRecharge", this.gameObject);
        energy = energyOnStart * 0.1f;
        GlitchScreenEffect.instance.ReApplyShields();
        shieldBroken = false;
        visibleForceFieldMesh.enabled = false;
        forceFieldMesh.gameObject.SetActive(true);
    }

    /// <summary>
    /// Brings the shield back without sound or screen effect, leaving energy as it was.
    /// </summary>
    public void ReApplyShieldsNoSound()
    {
        shieldBroken = false;
        visibleForceFieldMesh.enabled = false;
        forceFieldMesh.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the player and picks the idle state from three flags. Standing: Idle or
    /// IdleWithWeapon, with the standard capsule. Submerged: SubmergedIdle, capsule unchanged.
    /// Crouching: CrouchIdle or CrouchIdleWithWeapon, with the crouch capsule.
    /// </summary>
    void SwitchStateToIdle()
    {
        currentSpeed = 0;
        if (!crouching)
        {
            if (!submerged)
            {
                SetControllerSizeStandard();
                if (!weaponDrawn)
                {
                    state = State.Idle;
                }
                else
                {
                    state = State.IdleWithWeapon;
                }
            }
            else
            {
                state = State.SubmergedIdle;
            }
        }
        else
        {
            SetControllerSizeCrouching();
            if (!weaponDrawn)
            {
                state = State.CrouchIdle;
            }
            else
            {
                state = State.CrouchIdleWithWeapon;
            }
        }
    }

    void PositionWeaponToHand()
    {
        weapon.parent = handSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
    }

    void PositionWeaponToTheigh()
    {
        weapon.parent = theighSlot;
        weapon.localPosition = Vector3.zero;
        weapon.localEulerAngles = Vector3.zero;
        weapon.localScale = Vector3.one;
    }

    /// <summary>
    /// True when the vertical cover on the facing side is in contact. Camo checks use it so
    /// cloaking does not take over next to vertical cover.
    /// </summary>
    bool CanEnterVerticalCover()
    {
        if (
            (coverColliderRightScript.isVerticalColliding && !facingLeft) ||
            (coverColliderLeftScript.isVerticalColliding && facingLeft)
            )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Holding the cover key while facing vertical cover starts the vertical entry. The low-cover
    /// check runs afterwards in every case.
    /// </summary>
    void CheckForVerticalCoverEntryWhileWalking()
    {
        if (coverColliderRightScript.isVerticalColliding && !facingLeft && Inputs.GetKey(Inputs.keyVerticalCover) && !crouching)
        {
            BeginEnterRightVerticalCover();
        }
        else if (coverColliderLeftScript.isVerticalColliding && facingLeft && Inputs.GetKey(Inputs.keyVerticalCover) && !crouching)
        {
            BeginEnterLeftVerticalCover();
        }
        CheckForCoverEntryWhileWalking();
    }

    /// <summary>
    /// Drops weapon animations, snaps the weapon to the hand and plays the entry clip at double
    /// speed. EnterRightVerticalCover then slides the player into place.
    /// </summary>
    void BeginEnterRightVerticalCover()
    {
        AudioWrapper.PostEvent("Player_MoveIntoCover", this.gameObject);
        coverKillJoystick = true;
        DisableWeaponAnimsOnCoverEntry();
        PositionWeaponToHand();
        anim.CrossFade("VerticalCoverEnterLeft", 0.2f);
        anim["VerticalCoverEnterLeft"].speed = 2;
        state = State.EnterRightVerticalCover;
    }

    void BeginEnterLeftVerticalCover()
    {
        AudioWrapper.PostEvent("Player_MoveIntoCover", this.gameObject);
        coverKillJoystick = true;
        DisableWeaponAnimsOnCoverEntry();
        PositionWeaponToHand();
        anim.CrossFade("VerticalCoverEnter", 0.2f);
        anim["VerticalCoverEnter"].speed = 2;
        state = State.EnterLeftVerticalCover;
    }

    /// <summary>
    /// Moves 0.1 units per frame toward 0.9 left of the cover collider, so 0.5 units away takes
    /// five frames, and enters CoverVerticalHiding on arrival.
    /// </summary>
    void EnterRightVerticalCover()
    {
        var x = Mathf.MoveTowards(myTransform.position.x, coverColliderRightScript.otherCollider.transform.position.x - verticalCoverRightOffset, .1f);
        myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);

        if (Mathf.Approximately(x, coverColliderRightScript.otherCollider.transform.position.x - verticalCoverRightOffset))
        {
            state = State.CoverVerticalHiding;
        }
    }

    /// <summary>
    /// Same approach as the right side, stopping 0.55 to the right of the cover collider.
    /// </summary>
    void EnterLeftVerticalCover()
    {
        var x = Mathf.MoveTowards(myTransform.position.x, coverColliderLeftScript.otherCollider.transform.position.x - verticalCoverLeftOffset, .1f);
        myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);

        if (Mathf.Approximately(x, coverColliderLeftScript.otherCollider.transform.position.x - verticalCoverLeftOffset))
        {
            state = State.CoverVerticalHiding;
        }
    }


    /// <summary>
    /// Plays the side's pop-up clip from the start at 5x. The aim clip is switched off and centred
    /// at 0.5; CoverVerticalAiming fades it in.
    /// </summary>
    void CoverVerticalEnableAiming()
    {

        if (!facingLeft)
        {
            anim.Play("VerticalCoverPopUpLeft");
            anim["VerticalCoverPopUpLeft"].normalizedTime = 0f;
            anim["VerticalCoverPopUpLeft"].speed = 5f;
        }
        else
        {
            anim.Play("VerticalCoverPopUp");
            anim["VerticalCoverPopUp"].normalizedTime = 0f;
            anim["VerticalCoverPopUp"].speed = 5f;
        }

        weaponAimAnim.enabled = false;
        weaponAimAnim.weight = 0f;
        weaponAimAnim.normalizedTime = 0.5f;

        AudioWrapper.PostEvent("Player_WeaponLaserSight", this.gameObject);
        state = State.CoverVerticalAiming;
    }

    /// <summary>
    /// Eases the shield to the vertical-cover position at 6 per second and allows recharge and
    /// aiming. Leaving needs sideways input past 0.5 with the cover key released and the entry
    /// stick lock cleared. The exit is an unarmed jog, with the weapon moved to the thigh.
    /// </summary>
    void CoverVerticalHiding()
    {
        forceFieldTransform.localPosition = Vector3.MoveTowards(forceFieldTransform.localPosition, forceFieldPositionVerticalCover, Time.deltaTime * 6f);

        weaponAimAnim.weight = 0f;

        CheckForEnterRechargeState();

        if (Inputs.ShouldBeAimingWeapon())
        {
            CoverVerticalEnableAiming();
        }

        if (Mathf.Abs(Inputs.GetAxisHorizontal()) < .5f)
        {
            coverKillJoystick = false;
        }

        if ((Mathf.Abs(Inputs.GetAxisHorizontal()) > .5f || Inputs.GetKey(Inputs.keyLeft) || Inputs.GetKey(Inputs.keyRight)) && !Inputs.GetKey(Inputs.keyVerticalCover) && !coverKillJoystick)
        {
            AudioWrapper.PostEvent("Player_MoveOutOfCover", this.gameObject);
            anim.CrossFade("Jog");
            running = true;
            weaponDrawn = false;
            state = State.Walking;
            PositionWeaponToTheigh();
            forceFieldTransform.localPosition = forceFieldPositionStand;
        }
    }

    /// <summary>
    /// The shield eases back to standing at 7 per second. During the pop-up, aim weight fades in
    /// over the clip's last 30%. After it, aim, laser and fire are live; releasing aim drops back,
    /// and sideways input leaves cover with the weapon out.
    /// </summary>
    void CoverVerticalAiming()
    {
        forceFieldTransform.localPosition = Vector3.MoveTowards(forceFieldTransform.localPosition, forceFieldPositionStand, Time.deltaTime * 7f);
        //If animations aren't done give those priority
        if ((!facingLeft && anim.IsPlaying("VerticalCoverPopUpLeft")) || (facingLeft && anim.IsPlaying("VerticalCoverPopUp")))
        {
            if (!facingLeft)
            {
                if (anim["VerticalCoverPopUpLeft"].normalizedTime > 0.7f)
                    weaponAimAnim.weight = Mathf.Lerp(0f, 1f, (anim["VerticalCoverPopUpLeft"].normalizedTime - 0.7f) / 0.3f);
            }
            else
            {
                if (anim["VerticalCoverPopUp"].normalizedTime > 0.7f)
                    weaponAimAnim.weight = Mathf.Lerp(0f, 1f, (anim["VerticalCoverPopUp"].normalizedTime - 0.7f) / 0.3f);
            }
            
        }
        else
        {
            laser.enabled = true;
            CastLaserSight();
            weaponAimAnim.enabled = true;
            weaponAimAnim.weight = 1f;
            SetAimAmount();

            if (Mathf.Abs(Inputs.GetAxisHorizontal()) < .5f)
            {
                coverKillJoystick = false;
            }

            CheckForWeaponInputs();

            if (!Inputs.ShouldBeAimingWeapon())
            {
                CoverVerticalDisableAiming();
            }

            if (Mathf.Abs(horizontalJoystickInput) > .5f && !Inputs.GetKey(Inputs.keyVerticalCover) && !coverKillJoystick)
            {
                AudioWrapper.PostEvent("Player_MoveOutOfCover", this.gameObject);
                anim.CrossFade("Walk");
                state = State.WalkingWithWeapon;
                weaponDrawn = true;
                forceFieldTransform.localPosition = forceFieldPositionStand;
            }
        }
    }

    /// <summary>
    /// Plays the side's pop-up clip backwards from its end at -5x to duck back, and turns off the
    /// aim and laser.
    /// </summary>
    void CoverVerticalDisableAiming()
    {
        anim.Stop();
        laser.enabled = false;
        weaponAimAnim.weight = 0f;
        weaponAimAnim.enabled = false;
        if (!facingLeft)
        {
            anim["VerticalCoverPopUpLeft"].enabled = true;
            anim["VerticalCoverPopUpLeft"].weight = 1f;
            anim["VerticalCoverPopUpLeft"].normalizedTime = 1f;
            anim["VerticalCoverPopUpLeft"].speed = -5f;
        }
        else
        {
            anim["VerticalCoverPopUp"].enabled = true;
            anim["VerticalCoverPopUp"].weight = 1f;
            anim["VerticalCoverPopUp"].normalizedTime = 1f;
            anim["VerticalCoverPopUp"].speed = -5f;
        }
        state = State.CoverVerticalHiding;
    }

    /// <summary>
    /// Flips the sight preference. The visible lights are swapped only when the current mode's
    /// light is on. With the lights off (for example while holstered) only the preference changes,
    /// and EnableWeaponLight applies it later.
    /// </summary>
    void ToggleFlashLight()
    {
        if (flashlight)
        {
            if (gunSpotlight.enabled)
            {
                laser.enabled = true;

                AudioWrapper.PostEvent("Player_WeaponLaserSight", gunAudioSource);

                if (AudioWrapper.notUsingWwise)
                {
                    audio.clip = switchOnSound;
                    audio.Play();
                }

                gunSpotlight.enabled = false;
                gunLightCone.SetActive(false);
                gunSpotlightL.enabled = false;
                gunSpotlightR.enabled = false;
                flashlightColllider.SetActive(false);
                flashlightLineCaster.SetActive(false);
            }
            flashlight = false;
        }
        else
        {
            if (laser.enabled)
            {
                AudioWrapper.PostEvent("Player_WeaponFlashlight", gunAudioSource);

                if (AudioWrapper.notUsingWwise)
                {
                    audio.clip = flashlightClickSound;
                    audio.Play();
                }

                laser.enabled = false;
                gunSpotlight.enabled = true;
                flashlightColllider.SetActive(true);
                flashlightLineCaster.SetActive(true);
                gunLightCone.SetActive(true);

                if (facingLeft)
                    gunSpotlightL.enabled = true;
                else
                    gunSpotlightR.enabled = true;
            }
            flashlight = true;
        }
    }

    /// <summary>
    /// Sets the laser preference. The laser is turned on only if the flashlight was showing.
    /// </summary>
    public void ManuallySetToLaserSight()
    {
        if (gunSpotlight.enabled)
        {
            AudioWrapper.PostEvent("Player_WeaponLaserSight", this.gameObject);
            laser.enabled = true;
            gunSpotlight.enabled = false;
            gunLightCone.SetActive(false);
            gunSpotlightL.enabled = false;
            gunSpotlightR.enabled = false;
            flashlightColllider.SetActive(false);
            flashlightLineCaster.SetActive(false);
        }
        flashlight = false;
    }

    /// <summary>
    /// Sets the flashlight preference. If the flashlight was showing, every weapon light and the
    /// laser are turned off, so nothing shows until EnableWeaponLight runs.
    /// </summary>
    public void ManuallySetToFlashLight()
    {
        if (gunSpotlight.enabled)
        {
            AudioWrapper.PostEvent("Player_WeaponFlashlight", this.gameObject);
            laser.enabled = false;
            gunSpotlight.enabled = false;
            gunLightCone.SetActive(false);
            gunSpotlightL.enabled = false;
            gunSpotlightR.enabled = false;
            flashlightColllider.SetActive(false);
            flashlightLineCaster.SetActive(false);
        }
        flashlight = true;
    }

    //Walk Stuff
    void HandleWalkInputsAndGetCurrentSpeed(float speed)
    {
        // Keyboard first: holding a moves left, d right, and with both held a wins. Target speed
        // depends on crouch, weapon and water (5, 3, 5, 3.5 or 1.3). Land accelerates at 20 per
        // second and water at 5.
        if ((Inputs.GetKey("d") || Inputs.GetKey("a")) && !transferToNIS)
        {
            stopRunningClock = 0f;

            int direction = 1;
            if (Inputs.GetKey("a")) { direction = -1; }

            if (!crouching && !isInWater)
            {
                if (weaponDrawn)
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, direction * maxWalkSpeed, runAccelSpeed * Time.deltaTime);
                }
                else
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, direction * maxRunSpeed, runAccelSpeed * Time.deltaTime);
                }
            }
            else if (!isInWater)
            {
                if (!weaponDrawn)
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, direction * maxCrouchWalkSpeed, runAccelSpeed * Time.deltaTime);
                }
                else
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, direction * maxCrouchWithWeaponSpeed, runAccelSpeed * Time.deltaTime);
                }

            }
            else
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, direction * maxWaterWalkSpeed, walkAccelSpeed * Time.deltaTime);
            }
            return;
        }

        // The stick scales the same targets by its deflection, so half tilt unarmed targets 2.5.
        // It is ignored while cloaking is possible, but crouching overrides that.
        if (Mathf.Abs(horizontalJoystickInput) >= Inputs.joystickDeadZone && (!Inputs.IsHoldingCamo() || !UserData.canCloak || crouching) && !transferToNIS)
        {
            stopRunningClock = 0f;


            if (!crouching && !isInWater)
            {
                if (weaponDrawn)
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, horizontalJoystickInput * maxWalkSpeed, runAccelSpeed * Time.deltaTime);
                }
                else
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, horizontalJoystickInput * maxRunSpeed, runAccelSpeed * Time.deltaTime);
                }
            }
            else if (!isInWater)
            {
                if (!weaponDrawn)
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, horizontalJoystickInput * maxCrouchWalkSpeed, runAccelSpeed * Time.deltaTime);
                }
                else
                {
                    currentSpeed = Mathf.MoveTowards(currentSpeed, horizontalJoystickInput * maxCrouchWithWeaponSpeed, runAccelSpeed * Time.deltaTime);
                }

            }
            else
            {
                currentSpeed = Mathf.MoveTowards(currentSpeed, horizontalJoystickInput * maxWaterWalkSpeed, walkAccelSpeed * Time.deltaTime);
            }
            return;
        }

        // With no input for 0.2 s, or already below walk speed, a run ends through StopRunning;
        // otherwise SlowDown brakes.
        stopRunningClock += Time.deltaTime;

        if (stopRunningClock > 0.2f || Mathf.Abs(currentSpeed) < maxWalkSpeed)
        {
            stopRunningClock = 0f;
            if (running)
            {
                StopRunning();
            }
            else
            {
                SlowDown();
            }
        }
    }


    /// <summary>
    /// Applies currentSpeed and verticalVelocity for this frame when the controller is enabled.
    /// Unarmed, the character faces its motion, except in the air. Armed, it faces the right stick
    /// or the mouse side instead, so it can backpedal.
    /// </summary>
    public void MoveController()
    {
        offsetAmount = new Vector3(currentSpeed, verticalVelocity, 0);
        if (controller.enabled)
            controller.Move(offsetAmount * Time.deltaTime);
        if (!weaponDrawn)
        {
            if (currentSpeed > 0 && facingLeft && state != State.Airborne)
            {
                SetOrientationToRight();
            }
            else if (currentSpeed < 0 && !facingLeft && state != State.Airborne)
            {
                SetOrientationToLeft();
            }
        }
        else if (Time.timeScale > 0.1f)
        {
            if (Inputs.controlType != Inputs.ControlType.WindowsKeyboard)
            {
                if (Inputs.GetRightAxisHorizontal() > Inputs.joystickDeadZone)
                {
                    SetOrientationToRight();
                }
                else if (Inputs.GetRightAxisHorizontal() < -Inputs.joystickDeadZone)
                {
                    SetOrientationToLeft();
                }
            }
            else
            {
                if (PCMouseCursor.instance.p.x > myTransform.position.x)
                {
                    SetOrientationToRight();
                }
                else
                {
                    SetOrientationToLeft();
                }
            }
        }
    }

    /// <summary>
    /// Flattens the barrel copy to z 0 and yaws it to ±90° by facing, the same setup FireWeapon
    /// uses, so the laser matches the shot line.
    /// </summary>
    void SetRotatedGunBarrel()
    {
        rotatedGunBarrel.position = new Vector3(gunBarrel.position.x, gunBarrel.position.y, 0f);

        if (charTransform.localEulerAngles == rightRotation)
        {
            rotatedGunBarrel.eulerAngles = new Vector3(gunBarrel.eulerAngles.x, -90f, gunBarrel.eulerAngles.z);
        }
        else
        {
            rotatedGunBarrel.eulerAngles = new Vector3(gunBarrel.eulerAngles.x, 90f, gunBarrel.eulerAngles.z);
        }
    }

    /// <summary>
    /// Shared RaycastHit written by CastLaserSight and FireWeapon.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// The beam reaches up to 10 units on the shot layers and ends at 8 units if nothing is hit.
    /// The dot appears only when a second ray on layer 16 alone hits the very point the beam
    /// stopped at. It is drawn at z 2; otherwise it is parked away.
    /// </summary>
    void CastLaserSight()
    {
        SetRotatedGunBarrel();

        if (laser.enabled)
        {
            Vector3 zz = rotatedGunBarrel.TransformDirection(Vector3.back) * 10f;
            Vector3 hitPoint;
            if (Physics.Raycast(rotatedGunBarrel.position, zz, out hit, 10.0f, -22533))
            {
                hitPoint = hit.point;
                // Line renderer positions are given in the laser's local space, so the world hit
                // point is converted first.
                laser.SetPosition(1, laser.transform.InverseTransformPoint(hit.point));
            }
            else
            {
                hitPoint = Vector3.zero;
                laser.SetPosition(1, laser.transform.InverseTransformDirection(zz * 0.8f));
            }

            if (Physics.Raycast(rotatedGunBarrel.position, zz, out hit, 500.0f, 1 << 16))
            {
                if (hitPoint == hit.point)
                {
                    laserPoint.position = new Vector3(hit.point.x, hit.point.y, 2);
                }
                else
                {
                    laserPoint.position = laserBanishmentPosition;
                }
            }
            else
            {
                laserPoint.position = laserBanishmentPosition;
            }
        }
    }

    /// <summary>
    /// Moves without the enabled check or orientation changes. The scripted walk coroutines use it.
    /// </summary>
    public void MoveControllerSimple()
    {
        offsetAmount = new Vector3(currentSpeed, verticalVelocity, 0);
        controller.Move(offsetAmount * Time.deltaTime);
    }

    /// <summary>
    /// Low cover uses the same key as vertical cover and is refused for 2 s after leaving cover.
    /// Moving right into a cover claims its left side and vice versa, and only if that side is free
    /// and canCover is set.
    /// </summary>
    void CheckForCoverEntryWhileWalking()
    {
        if (coverColliderRightScript.isColliding && !facingLeft && Inputs.GetKey(Inputs.keyVerticalCover) && leaveCoverTimer + 2.0f < Time.time)
        {
            currentCoverSlotHolder = coverColliderRightScript.otherCollider.GetComponent<CoverSlotHolder>();
            if (currentCoverSlotHolder.leftSideFree && canCover)
            {
                currentCoverSlotHolder.ClaimLeftSide(this);
                BeginEnterRightCover();
            }

        }
        else if (coverColliderLeftScript.isColliding && facingLeft && Inputs.GetKey(Inputs.keyVerticalCover) && leaveCoverTimer + 2.0f < Time.time)
        {
            currentCoverSlotHolder = coverColliderLeftScript.otherCollider.GetComponent<CoverSlotHolder>();
            if (currentCoverSlotHolder.rightSideFree && canCover)
            {
                currentCoverSlotHolder.ClaimRightSide(this);
                BeginEnterLeftCover();
            }
        }
    }

    /// <summary>
    /// Enters low cover facing right: weapon animations stop, the shield takes the crouch shape and
    /// the entry clip depends on the weapon. EnterRightCover then slides into place.
    /// </summary>
    void BeginEnterRightCover()
    {
        AudioWrapper.PostEvent("Player_MoveIntoCover", this.gameObject);
        DisableWeaponAnimsOnCoverEntry();
        SetOrientationToRight();
        state = State.CoverHiding;
        forceFieldMesh.transform.localPosition = forceFieldPositionCrouch;
        forceFieldMesh.transform.localScale = forceFieldScaleCrouch;
        if (weaponDrawn)
        {
            anim.Play("CoverEnterWithWeapon");
        }
        else
        {
            anim.CrossFade("Cover", 0.2f);
        }

        state = State.EnterRightCover;
    }

    /// <summary>
    /// Left-facing counterpart of BeginEnterRightCover.
    /// </summary>
    void BeginEnterLeftCover()
    {
        AudioWrapper.PostEvent("Player_MoveIntoCover", this.gameObject);
        DisableWeaponAnimsOnCoverEntry();
        SetOrientationToLeft();
        state = State.CoverHiding;
        forceFieldMesh.transform.localPosition = forceFieldPositionCrouch;
        forceFieldMesh.transform.localScale = forceFieldScaleCrouch;
        if (weaponDrawn)
        {
            anim.Play("CoverEnterWithWeapon");
        }
        else
        {
            anim.CrossFade("Cover", 0.2f);
        }

        state = State.EnterLeftCover;
    }

    /// <summary>
    /// Cuts the weapon draw and aim clips and the lights at once, so the cover clips play without a
    /// half-finished draw sequence.
    /// </summary>
    void DisableWeaponAnimsOnCoverEntry()
    {
        DisableWeaponLight();
        laser.enabled = false;
        drawingWeapon = false;
        weaponDrawAnim.enabled = false;
        weaponAimAnim.enabled = false;
    }

    /// <summary>
    /// Moves 0.1 units per frame to 1.05 left of the cover collider. An armed arrival goes straight
    /// to cover aiming, otherwise to hiding.
    /// </summary>
    void EnterRightCover()
    {
        facingLeft = false;

        var x = Mathf.MoveTowards(myTransform.position.x, coverColliderRightScript.otherCollider.transform.position.x - coverRightOffset.x, .1f);
        myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);

        if (Mathf.Approximately(x, coverColliderRightScript.otherCollider.transform.position.x - coverRightOffset.x))
        {

            if (weaponDrawn)
            {
                CoverEnableAimingWeaponDrawn();
                state = State.CoverAiming;
            }
            else
            {
                state = State.CoverHiding;
            }
        }
    }

    /// <summary>
    /// Moves 0.1 units per frame to 0.7 right of the cover collider, with the same armed or unarmed
    /// outcome as the right side.
    /// </summary>
    void EnterLeftCover()
    {
        facingLeft = true;

        var x = Mathf.MoveTowards(myTransform.position.x, coverColliderLeftScript.otherCollider.transform.position.x - coverLeftOffset.x, .1f);
        myTransform.position = new Vector3(x, myTransform.position.y, myTransform.position.z);

        if (Mathf.Approximately(x, coverColliderLeftScript.otherCollider.transform.position.x - coverLeftOffset.x))
        {
            if (weaponDrawn)
            {
                CoverEnableAimingWeaponDrawn();
                state = State.CoverAiming;
            }
            else
            {
                state = State.CoverHiding;
            }
        }
    }

    /// <summary>
    /// Enters Stopping with the stop footstep. The run-stop clip starts at once at normal time
    /// scale and is crossfaded when time is slowed.
    /// </summary>
    void StopRunning()
    {
        AudioWrapper.SetSwitch("Player_Footstep", "Stop", footStepSource);
        AudioWrapper.PostEvent("Player_Footstep", footStepSource);
        state = State.Stopping;
        if (anim["Jog"].normalizedTime > 0.6f && anim["Jog"].normalizedTime < 0.1f)
        {
            stopAnim = "RunStopLeft";
        }
        else
        {
            stopAnim = "RunStopRight";
        }

        if (Time.timeScale > 0.9f)
        {
            anim.Play(stopAnim);
        }
        else
        {
            anim.CrossFade(stopAnim);
        }
    }

    /// <summary>
    /// Brakes at 60 per second. Below 0.01 the player stops unless camo is held. A pending scripted
    /// sequence makes a crouched player stand. The idle clip matches land, shallow water or
    /// submerged, and SwitchStateToIdle sets the final state.
    /// </summary>
    void SlowDown()
    {
        if (crouching)
        {
            currentSpeed = Mathf.MoveTowards(currentSpeed, 0f, slowDownSpeed * Time.deltaTime * 3);
        }
        else
        {
            currentSpeed = Mathf.MoveTowards(currentSpeed, 0f, slowDownSpeed * Time.deltaTime * 3);
        }
        if (Mathf.Abs(currentSpeed) < 0.01f && !Inputs.IsHoldingCamo())
        {
            currentSpeed = 0f;
            if (crouching)
            {
                if (transferToNIS)
                {
                    crouching = false;
                    SetControllerSizeStandard();
                    forceFieldMesh.transform.localPosition = forceFieldPositionStand;
                    forceFieldMesh.transform.localScale = forceFieldScaleStand;
                    if (!isInWater)
                    {
                        anim.CrossFade("Idle");
                    }
                    else
                    {
                        if (submerged)
                        {
                            anim.CrossFade("IdleSubmergedInWater");
                        }
                        else
                        {
                            anim.CrossFade("IdleInWater");
                        }
                    }
                }
                else
                {
                    if (!weaponDrawn)
                    {
                        anim.CrossFade("CrouchIdleFast", 0.1f);
                        state = State.CrouchIdle;
                    }
                    else
                    {
                        anim.CrossFade("CrouchIdle", 0.1f);
                        state = State.CrouchIdle;
                    }
                }
            }
            else
            {
                if (!isInWater)
                {
                    anim.CrossFade("Idle");
                }
                else
                {
                    if (submerged)
                    {
                        anim.CrossFade("IdleSubmergedInWater");
                    }
                    else
                    {
                        anim.CrossFade("IdleInWater");
                    }
                }
            }
            SwitchStateToIdle();
        }
    }

    /// <summary>
    /// Standard capsule: height 2.1 centred at the origin.
    /// </summary>
    void SetControllerSizeStandard()
    {
        controller.height = controllerStandardSize[0];
        controller.center = new Vector3(0, controllerStandardSize[1], 0);
    }

    /// <summary>
    /// Crouch capsule: height 1.01 centred at -0.53, keeping the bottom within 0.015 of the
    /// standing one.
    /// </summary>
    void SetControllerSizeCrouching()
    {
        controller.height = controllerCrouchSize[0];
        controller.center = new Vector3(0, controllerCrouchSize[1], 0);
    }

    void ResetRunAndWalkAnims()
    {
        anim["Walk"].normalizedTime = 0;
        anim["Jog"].normalizedTime = 0;
    }

    /// <summary>
    /// Refused in water or while time is nearly frozen. Jumping from a crouch stands the capsule
    /// up. The Airborne hold window is timed from jumpTime.
    /// </summary>
    void Jump()
    {
        if (canJump && Time.timeScale > 0.1f)
        {
            AudioWrapper.SetSwitch("Player_Footstep", "JumpTakeOff", footStepSource);
            AudioWrapper.PostEvent("Player_Footstep", footStepSource);
            SetControllerSizeStandard();
            jumpTime = Time.time;
            crouching = false;
            anim.Play("Jump");
            verticalVelocity = jumpPower;
            state = State.Airborne;
        }
    }

    /// <summary>
    /// Pushes 50 units per second away from the wall. Airborne moves one frame at that speed before
    /// clamping to ±5, about 0.83 units at 60 fps. Vertical speed starts at 20 but drops to 7 while
    /// jump is held in the reopened 0.2 s window.
    /// </summary>
    void WallJump()
    {
        if (charTransform.localEulerAngles == leftRotation)
        {
            currentSpeed = 50f;
        }
        else
        {
            currentSpeed = -50f;
            Debug.Log("Right");
        }
        jumpTime = Time.time;
        headBump = false;
        verticalVelocity = wallJumpPower;
        anim.Play("Jump", PlayMode.StopAll);

    }

    /// <summary>
    /// Jump during the cling wall-jumps. If the cling clip ends first, the player falls and cannot
    /// cling again until landing.
    /// </summary>
    void WallClinging()
    {
        if (Inputs.GetKeyDown("space") || Inputs.GetKeyDown(Inputs.keyJump))
        {
            state = State.Airborne;
            WallJump();
        }
        if (!anim.IsPlaying("WallCling") && state != State.Airborne)
        {
            state = State.Airborne;
            verticalVelocity = 0f;
            anim.CrossFade("Fall");
            canWallJump = false;
        }
    }

    /// <summary>
    /// A cling needs wall jumps allowed, the player rising, at least 0.07 s since take-off,
    /// controller horizontal speed above 5 and contact with either wall collider.
    /// </summary>
    void CheckForWallJumping()
    {
        if (canWallJump && verticalVelocity > (0f) && jumpTime + .07f < Time.time)
        {

            if (Mathf.Abs(controller.velocity.x) > 5f)
            {
                if (wallColliderLeftScript.isColliding || wallColliderRightScript.isColliding)
                {
                    currentSpeed = 0f;
                    anim.Play("WallCling");
                    state = State.WallClinging;
                }
            }
        }
    }

    /// <summary>
    /// On landing, ceiling and wall-jump flags reset. With speed, the player keeps moving in a jog
    /// (unarmed above walk speed) or a walk or crouch walk. Without speed, it goes idle on the
    /// spot.
    /// </summary>
    void CheckForGroundImpact()
    {
        if (controller.isGrounded)
        {
            AudioWrapper.SetSwitch("Player_Footstep", "JumpLand", footStepSource);
            AudioWrapper.PostEvent("Player_Footstep", footStepSource);
            headBump = false;
            canWallJump = true;
            if (Mathf.Abs(currentSpeed) > 0.01f)
            {
                SwitchStateToWalking();
                ResetRunAndWalkAnims();
                if (Mathf.Abs(currentSpeed) > maxWalkSpeed && !weaponDrawn)
                {

                    AudioWrapper.SetSwitch("Player_Footstep", "Jog", footStepSource);

                    anim.Play("Jog");
                }
                else
                {
                    SetRunningFalse();
                    AudioWrapper.SetSwitch("Player_Footstep", "Walk", footStepSource);

                    if (!crouching)
                    {
                        anim.CrossFade("Walk");
                    }
                    else
                    {
                        anim.CrossFade("CrouchWalkFast");
                    }
                }
            }
            else
            {
                AudioWrapper.SetSwitch("Player_Footstep", "Walk", footStepSource);
                SwitchStateToIdle();
                anim.Play("Idle");
            }
        }
    }

    /// <summary>
    /// Passes camera trigger volumes through to the camera controller.
    /// </summary>
    public void CameraTriggerEntered(Vector3 point, bool lockX, bool lockY, bool lockZ)
    {
        cameraScript.LockCamera(point, lockX, lockY, lockZ);
    }

    public void CameraTriggerExited()
    {
        cameraScript.UnlockCamera();
    }

    /// <summary>
    /// Only raises the flag. The hand-over to NIS happens when an idle handler next sees it.
    /// </summary>
    public void TransferToNIS()
    {
        transferToNIS = true;
    }

    void ActivateScan()
    {

    }

    void BlasterHit()
    {

    }

    public void DeactivateScan()
    {

    }

    /// <summary>
    /// GUI with a lower depth draws on top, so -101 puts these labels over other GUI. The reload
    /// prompt shows only while Dead, and the saving label sits further left for languages other
    /// than English.
    /// </summary>
    void OnGUI()
    {
        if (state == State.Dead)
        {
            GUI.depth = -101;
            GUI.skin = GlobalGUI.hudSkin;
            GUI.Label(new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.03f), Strings.PressToReload, "32Centered");
        }

        if (saving)
        {
            GUI.depth = -101;
            GUI.skin = GlobalGUI.hudSkin;
            if (Strings.currentLanguage == Strings.CurrentLanguage.English)
            {
                GUI.Label(new Rect(Screen.width * 0.85f, Screen.height * 0.8f, Screen.width * 0.3f, Screen.height * 0.03f), savingString, "25Left");
            }
            else
            {
                GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.8f, Screen.width * 0.3f, Screen.height * 0.03f), savingString, "25Left");
            }
        }
    }

    public void ShowSaveText()
    {
        StartCoroutine(_ShowSaveText());
    }

    /// <summary>
    /// Cycles the saving text through 0, 1, 2 and 3 trailing dots every 0.2 s, twelve steps in all
    /// (2.4 s). It uses scaled time, so it pauses while time is frozen.
    /// </summary>
    public IEnumerator _ShowSaveText()
    {
        saving = true;
        savingString = Strings.saving;
        var t = 0f;
        var i = 0;
        while (i < 12)
        {
            t += Time.deltaTime;
            if (t >= 0.2f)
            {
                i++;
                t = 0;
                if (savingString != Strings.saving + "...")
                {
                    savingString += ".";
                }
                else
                {
                    savingString = Strings.saving;
                }
            }
            yield return null;
        }
        saving = false;
    }

    void DebugInput()
    {
        if (Inputs.GetKey(KeyCode.JoystickButton0))
        {
            Debug.Log(0);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton1))
        {
            Debug.Log(1);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton2))
        {
            Debug.Log(2);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton3))
        {
            Debug.Log(3);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton4))
        {
            Debug.Log(4);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton5))
        {
            Debug.Log(5);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton6))
        {
            Debug.Log(6);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton7))
        {
            Debug.Log(7);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton8))
        {
            Debug.Log(8);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton9))
        {
            Debug.Log(9);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton10))
        {
            Debug.Log(10);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton11))
        {
            Debug.Log(11);
        }
        if (Inputs.GetKey(KeyCode.JoystickButton12))
        {
            Debug.Log(12);
        }
    }

    /// <summary>
    /// Stores the player's x, y and facing.
    /// </summary>
    public void SaveManager_Save()
    {
        SaveManager.SavePlayer_XPos(transform.position.x);
        SaveManager.SavePlayer_YPos(transform.position.y);
        SaveManager.SavePlayer_Facing(facingLeft);
    }

    /// <summary>
    /// Restores position 1 unit above the saved height on z 0. Facing is only changed when the save
    /// says left.
    /// </summary>
    public void SaveManager_Load()
    {
        transform.position = new Vector3(SaveManager.LoadPlayer_XPos(), SaveManager.LoadPlayer_YPos() + 1, 0);
        var bah = SaveManager.LoadPlayer_Facing();
        if (bah)
        {
            SetOrientationToLeft();
        }
    }

    /// <summary>
    /// Sets the running flag and the footstep audio switch together so step sounds match the gait.
    /// </summary>
    void SetRunningTrue()
    {
        running = true;
        AudioWrapper.SetSwitch("Player_Footstep", "Jog", footStepSource);
    }

    void SetRunningFalse()
    {
        running = false;
        AudioWrapper.SetSwitch("Player_Footstep", "Walk", footStepSource);
    }

    /// <summary>
    /// Reads the surface from the name of the ground object touched and updates the audio Surface
    /// switch only when it differs from footstepType.
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "GroundCollider")
        {
            switch (hit.gameObject.name)
            {
                case "COLLISION_GRASS":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.Grass)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.Grass;
                        AudioWrapper.SetSwitch("Surface", "Grass", footStepSource);
                    }
                    break;
                case "COLLISION_DIRT":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.Dirt)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.Dirt;
                        AudioWrapper.SetSwitch("Surface", "Dirt", footStepSource);
                    }
                    break;
                case "COLLISION_CEMENT":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.Cement)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.Cement;
                        AudioWrapper.SetSwitch("Surface", "Cement", footStepSource);
                    }
                    break;
                case "COLLISION_CEMENTWET":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.CementWet)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.CementWet;
                        AudioWrapper.SetSwitch("Surface", "CementWet", footStepSource);
                    }
                    break;
                case "COLLISION_METAL":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.Metal)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.Metal;
                        AudioWrapper.SetSwitch("Surface", "Metal", footStepSource);
                    }
                    break;
                case "COLLISION_CARPET":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.Carpet)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.Carpet;
                        AudioWrapper.SetSwitch("Surface", "Carpet", footStepSource);
                    }
                    break;
                case "COLLISION_WETMOSS":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.WetMoss)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.WetMoss;
                        AudioWrapper.SetSwitch("Surface", "WetMoss", footStepSource);
                    }
                    break;
                case "COLLISION_WATERSHALLOW":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.WaterShallow)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.WaterShallow;
                        AudioWrapper.SetSwitch("Surface", "Water", footStepSource);
                    }
                    break;
                case "COLLISION_WATERDEEP":
                    if (footstepType != FootstepCollisionSwitcher.FootstepCollisionType.WaterDeep)
                    {
                        footstepType = FootstepCollisionSwitcher.FootstepCollisionType.WaterDeep;
                        AudioWrapper.SetSwitch("Surface", "DeepWater", footStepSource);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Lets the player aim and fire while a scripted sequence holds the NIS state, skipped whenever
    /// time is slowed below 0.2.
    /// </summary>
    public IEnumerator UnlockWeaponCoroutine()
    {
        while (state == State.NIS)
        {
            CastLaserSight();
            if (Time.timeScale >= 0.2f)
            {
                SetAimAmount();
                CheckForWeaponInputs();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Sets the blaster's glow to half brightness.
    /// </summary>
    public void SetBlasterMat()
    {
        blasterMat.SetFloat("_lightIntensity", 0.5f);
    }

    /// <summary>
    /// Draws the weapon by coroutine if it is holstered, for scripted sequences in which no handler
    /// runs.
    /// </summary>
    public void DrawBlasterIfNeeded()
    {
        if (!weaponDrawn)
            StartCoroutine(DrawWeaponNIS());
    }

    /// <summary>
    /// Update's switch dispatches on these values. Values without a case there, such as NIS, run no
    /// per-frame handler, and the character then moves only when a coroutine moves it.
    /// </summary>
    public enum State
    {
        WakingUp = 0,
        Idle = 1,
        IdleWithWeapon = 2,
        Walking = 3,
        WalkingWithWeapon = 4,
        WalkingInWater = 5,
        WalkingWithWeaponInWater = 6,
        CrouchIdle = 7,
        CrouchIdleWithWeapon = 8,
        Crouching = 9,
        CrouchingWithWeapon = 10,
        Stunned = 11,
        SilentKilling = 12,
        Stopping = 13,
        Skidding = 14,
        SkidToIdle = 15,
        SkidToRun = 16,
        Sliding = 17,
        Hiding = 18,
        CoverHiding = 19,
        CoverAiming = 20,
        CoverVaulting = 21,
        CoverVaultingTakeDown = 22,
        CoverVerticalHiding = 23,
        CoverVerticalAiming = 24,
        Recharging = 25,
        Airborne = 26,
        WallClinging = 27,
        Hanging = 28,
        HangClimbing = 29,
        ShotFront = 30,
        ShotBack = 31,
        Dead = 32,
        PounceHit = 33,
        EdgeClimbing = 34,
        EnterRightCover = 35,
        EnterLeftCover = 36,
        EnterRightVerticalCover = 37,
        EnterLeftVerticalCover = 38,
        SwitchingOnScan = 39,
        SwitchingOffScan = 40,
        Scanning = 41,
        NIS = 42,
        Transitioning = 43,
        WeaponTutorial = 44,
        WeaponTutorialDrawn = 45,
        SubmergedWalking = 46,
        SubmergedIdle = 47,
    }
}
