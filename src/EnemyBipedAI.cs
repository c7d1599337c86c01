/*
 * Runs one ranged biped enemy as a per-frame state machine. Update picks a handler from the state
 * field, and each handler moves the CharacterController, blends legacy Animation states and
 * decides the next state. Sightings come from ScanForPlayer raycasts or friend messages and reach
 * PlayerSpotted, which weighs the cover found by the four SearchFor methods and takes the highest
 * random weight to attack, run for base or vertical cover, or hide. Cover states claim a side of a
 * CoverSlotHolder, slide into place, then alternate between hiding and pop-up volleys timed by the
 * shared shotClock, thisShot and shotsThisVolley fields. Hits arrive as BlasterHitHead and
 * BlasterHitBody messages, lower energy and end in DestroyAllMyBits, which releases claimed cover
 * and tears the enemy's components down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBipedAI : MonoBehaviour
{
	/// <summary>
	/// In this class's Update only Idle, Patrolling, Attacking, Advancing, Hiding, Alert,
	/// TakenDown, LookingForLostTarget, RunningForCover, RunningForVerticalCover,
	/// EnterRightVerticalCover, EnterLeftVerticalCover, CoverVaulting and the four
	/// CoverHiding/CoverAiming/CoverVertical states have a per-frame handler. Any other value, such
	/// as NIS, Dead or Invulnerable, leaves the state machine idle until code elsewhere assigns a
	/// new state.
	/// </summary>
	public enum EnemyBipedAIState : int
    {
        Init,
        NIS,
        Idle,
        Patrolling,
        Attacking,
        Advancing,
        Hiding,
        Alert,
        RunningForCover,
        RunningForVerticalCover,
        CoverHiding,
        CoverAiming,
        CoverVerticalHiding,
        CoverVerticalAiming,
        EnterRightVerticalCover,
        EnterLeftVerticalCover,
        CoverVaulting,
        TakingDamage,
        HitPlayer,
        ShotFront,
        ShotBack,
        TakenDown,
        LookingForLostTarget,
        Dead,
        Airborne,
        Invulnerable,
        ChangeToPounce,
        Pouncing,
        SplatPounce,
        PounceToChanging,
        PounceToPounce,
        PounceGrabbing,
        Changing,
        ChangeAnticipation,
        Stalking,
        StalkGrabbing,
        CrawlingOnCeling,
        ShootingFromCeling
    }
    /// <summary>
    /// Read by Update every frame to choose the handler; PlayerSpottedByFriend and the BlasterHit
    /// methods also test it to decide whether to react.
    /// </summary>
    public EnemyBipedAIState state = EnemyBipedAIState.Patrolling;

    private Samus playerScript;
    public Renderer checkVisibilityRenderer;
    /// <summary>
    /// Set to true by CheckVisibilityWithDelay once the renderer has been seen and
    /// visibilityWaitTime has passed. Nothing in this class sets it back to false. ScanForPlayer
    /// reports a sighting only while it is true.
    /// </summary>
    private bool isVisible;
    public float visibilityWaitTime = 1f;
    private bool waitingForVis;
    /// <summary>
    /// Time.time when the renderer was first seen; the latch waits visibilityWaitTime seconds past
    /// this value.
    /// </summary>
    private float visibilityTimer;
    public GameObject[] friends;
    public GameObject[] musicFriends;
    public Renderer[] myRend;
    public Material blueMat;
    public bool bypassInit;
    public bool startPaused;
    public bool willFireFirst;
    public bool vertCoverOnly;
    public bool baseCoverOnly;
    /// <summary>
    /// When this is not empty, Start passes it to SendMessage, so it must name a method on a
    /// component of this GameObject, such as one of the Init_ methods below.
    /// </summary>
    public string messageToSendSelf = string.Empty;
    private bool camoTutorialEnemy;
    public bool willRush = true;
    public Animation anim;
    public CharacterController controller;
    public Transform raycastOrigin;
    public Transform myChest;
    public Transform myHead;
    private Transform currentTarget;
    public Light barrelLight;
    public Light barrelLightEnv;
    public Transform[] waypoints;
    /// <summary>
    /// Seconds Patrol stands at a waypoint, counted from waypointAriveTime, before it walks to the
    /// next one.
    /// </summary>
    private float waypointWaitDuration = 1f;
    public Collider hitColliderHead;
    public Collider hitColliderBody;
    public Collider coverColliderLeft;
    public Collider coverColliderRight;
    private PlayerCollider coverColliderLeftScript;
    private PlayerCollider coverColliderRightScript;
    private float walkSpeed = 2f;
    public Delegates.VoidDelegate DeathDelegate;
    private bool atWaypoint;
    private float waypointAriveTime;
    private int currentWaypointIndex;
    public float currentSpeed;
    public float verticalVelocity = -4f;
    public Transform charTransform;
    private RaycastHit hit;
    private Vector3 rayDirection;
    private Vector3 rayDirection2;
    public bool facingLeft;
    private AnimationState weaponDrawAnim;
    private AnimationState weaponAimAnim;
    private AnimationState weaponShootAnim;
    private AnimationState hideAnim;
    private AnimationState hideLeftAnim;
    private AnimationState coverAimAnim;
    public Transform weapon;
    public Transform handSlot;
    public Transform theighSlot;
    public Transform spine;
    public Transform lArm;
    public Transform rArm;
    private AnimationState hitHeadFrontAnim1;
    private AnimationState hitHeadFrontAnim2;
    private AnimationState hitHeadBackAnim1;
    private AnimationState hitHeadBackAnim2;
    private AnimationState hitBodyFrontAnim1;
    private AnimationState hitBodyFrontAnim2;
    private AnimationState hitBodyBackAnim1;
    private AnimationState hitBodyBackAnim2;
    public float energyOnStart;
    /// <summary>
    /// Only the x components are used. EnterLeftCover stops at the cover collider's x minus −1, one
    /// unit to its right, and EnterRightCover stops one unit to its left.
    /// </summary>
    private Vector3 coverLeftOffset = new Vector3(-1f, 0f, 0f);
    private Vector3 coverRightOffset = new Vector3(1f, 0f, 0f);
    /// <summary>
    /// Seconds a hiding or cover state stays down, measured from shotClock; it is re-rolled each
    /// time a hide starts.
    /// </summary>
    private float hideDurration;
    private bool unhiding;
    public Transform gunBarrel;
    public Transform rotatedGunBarrel;
    public GameObject gunImpactEffect_Rock;
    public GameObject gunImpactEffect_Sparks;
    public GameObject gunImpactEffect_Shield;
    public GameObject muzzleFlash;
    private GameObject spawnedMuzzleFlash;
    public Transform flashPoint;
    public GameObject headExplodeParticle;
    private Collider cover;
    private Collider backCover;
    private Collider vertCover;
    private Collider backVertCover;
    private bool vaulting;
    private Texture2D healthBar;
    private Texture2D healthBarBG;
    /// <summary>
    /// Last Samus.state copied in by RecordNewPlayerState or CheckForPlayerStateChange.
    /// </summary>
    private Samus.State recordedPlayerState;
    private bool chargeDefense;
    private bool cantFindPlayer;
    private bool rushing;
    /// <summary>
    /// Set by every Init_ entry point and by bypassInit; WaitAndStartStuff starts a patrol only
    /// while it is still false.
    /// </summary>
    public bool initialized;
    public bool debug;
    [HideInInspector]
    public Transform playerHead;
    public float damageTaken;
    private Vector3 zeroVector3 = new Vector3(0, 0, 0);
    private Vector3 oneVector3 = new Vector3(1, 1, 1);
    public Camera mainCam;
    public PlayerCameraController cam;
    public bool amControllingCamera;
    public bool shouldControlCamera = true;
    public float aimOffset = 0.1f;
    public bool canCloak;
    public bool headShot;
    public GameObject spawnedDamageParticle;
    public bool hideGUI;
    public Rect healthBarRect;
    public Rect healthBarBGRect;
    public Vector2 screenPos;
    public Vector3 rightRotation = new Vector3(0, 90, 0);
    public Vector3 leftRotation = new Vector3(0, -90, 0);
    public Transform player;
    public float distanceToPlayer;
    public Transform myTransform;
    public Vector3 offsetAmount;
    /// <summary>
    /// Shots in the current volley. Firing continues while thisShot &lt;= shotsThisVolley, so a
    /// volley of 3 fires shots 1, 2 and 3 and leaves thisShot at 4.
    /// </summary>
    public int shotsThisVolley = 1;
    public float holdDurrationAfterShots = 0.3f;
    /// <summary>
    /// Seconds the cover aiming states wait after the last shot before ducking. Start multiplies it
    /// by a modifier on the CombatTests level.
    /// </summary>
    private float holdDurrationAfterShotsInCover = 3f;
    public int thisShot = 1;
    /// <summary>
    /// Extra delay before the first shot of a volley. Start scales it on the CombatTests level, and
    /// DecideWhatToDoOn_AfterShotVolly sets it to 2 seconds when it resumes an attack.
    /// </summary>
    private float timeBeforeFirstShot = 0.1f;
    public float timeBetweenShots = 0.3f;
    /// <summary>
    /// Each pair holds a CharacterController height and center y. Standing is 2.2 tall with center
    /// y 0; crouching is 1.01 tall with center y −0.67.
    /// </summary>
    private float[] controllerStandardSize = new float[2] { 2.2f, 0f };
    private float[] controllerCrouchSize = new float[2] { 1.01f, -0.67f };
    private float weaponDamage = 0.4f;
    public bool wasShot;
    public float timeAtShot;
    /// <summary>
    /// Timestamp that many states use as their timer: the last shot, the start of a hide or the
    /// start of a wait. Handlers compare it with Time.time, so most transitions reset it.
    /// </summary>
    public float shotClock;
    public bool hitPlayer;
    public bool aimAtHead;
    public Transform myCyberComputer;
    public LineRenderer myCyberLine;
    /// <summary>
    /// Entering vertical cover stops at the touched collider's x minus this value: 0.55 units right
    /// of it on the left entry and 0.9 units left of it on the right entry.
    /// </summary>
    private float verticalCoverLeftOffset = -0.55f;
    private float verticalCoverRightOffset = 0.9f;
    /// <summary>
    /// True while the enemy is in combat. PlayerSpotted sets it, and its first block runs only
    /// while this is false, so one enemy reacts to a sighting once.
    /// </summary>
    public bool aggro;
    /// <summary>
    /// Once true, Update no longer clears aggro when the player is more than 20 units away
    /// vertically.
    /// </summary>
    private bool wontForgetPlayer;
    /// <summary>
    /// 1 means the first footstep of the current animation cycle is still due, 2 means the second
    /// one is.
    /// </summary>
    public int footstep = 1;
    public float energy = 1f;
	
	private void Start ()
	{
        // Random start in 0..4, so enemies that start on the same frame run ScanForPlayer's
        // raycasts on different frames.
        scanTickNumber = UnityEngine.Random.Range(0, 5);
        // The CombatTests overrides run before energyOnStart is captured, so the health bar's full
        // length matches the modified energy.
        if (Application.loadedLevelName == "CombatTests")
        {
            energy = CombatTestModifier.droidhealthModifier;
            holdDurrationAfterShotsInCover *= CombatTestModifier.droidWaitAfterShootTime;
            timeBeforeFirstShot *= CombatTestModifier.droidWaitBeforeShootTime;
        }
        // The subclass hook runs before energyOnStart is recorded, so any energy it sets becomes
        // the 100% point of the health bar.
        DomesticStart();
        energyOnStart = energy;
        mainCam = Camera.main;
        healthBarBG = Resources.Load("GUI/EnemyHealthBar") as Texture2D;
        healthBar = Resources.Load("Pixels/HealthBarRed") as Texture2D;
        myTransform = transform;
        playerScript = Samus.instance;
        cam = PlayerCameraController.instance;
        // Both tagged objects must exist when Start runs. player is the chest target and
        // playerHead the head target for aiming and raycasts.
        player = GameObject.FindGameObjectWithTag("PlayerChest").transform;
        playerHead = GameObject.FindGameObjectWithTag("PlayerHead").transform;
        if (debug) Debug.Log("Found chest ");
        coverColliderLeftScript = coverColliderLeft.GetComponent<PlayerCollider>();
        coverColliderRightScript = coverColliderRight.GetComponent<PlayerCollider>();
        // The controller must not collide with the enemy's own hit and cover trigger colliders.
        // SetControllerSizeStandard and SetControllerSizeCrouching repeat the body and head calls
        // after they resize it.
        Physics.IgnoreCollision(controller, hitColliderBody);
        Physics.IgnoreCollision(controller, hitColliderHead);
        Physics.IgnoreCollision(controller, coverColliderLeft);
        Physics.IgnoreCollision(controller, coverColliderRight);
        // Draw and aim share layer 2, limited to the spine, so they drive the upper body while
        // walk or idle animations keep the legs.
        weaponDrawAnim = anim["WeaponDraw"];
        weaponDrawAnim.layer = 2;
        weaponDrawAnim.AddMixingTransform(spine);
        weaponAimAnim = anim["WeaponAim"];
        weaponAimAnim.layer = 2;
        weaponAimAnim.AddMixingTransform(spine);
        // The shoot recoil is additive on layer 3 and mixed only into the arms, at double speed,
        // so it plays on top of any aim pose.
        weaponShootAnim = anim["WeaponShoot"];
        weaponShootAnim.layer = 3;
        weaponShootAnim.blendMode = AnimationBlendMode.Additive;
        weaponShootAnim.AddMixingTransform(lArm);
        weaponShootAnim.AddMixingTransform(rArm);
        weaponShootAnim.speed = 2f;
        // Both hide clips start at speed 0 so they hold still until Hide gives them speed 3, or
        // Unhide plays them backwards at −3.
        hideAnim = anim["WeaponHide"];
        hideAnim.layer = 3;
        hideAnim.speed = 0f;
        hideLeftAnim = anim["WeaponHideL"];
        hideLeftAnim.layer = 3;
        hideLeftAnim.speed = 0f;
        coverAimAnim = anim["CoverAim"];
        coverAimAnim.layer = 3;
        coverAimAnim.AddMixingTransform(spine);
        // The four hit reactions sit on layer 5 as additive spine-only clips, so a flinch plays
        // over whatever the body is doing.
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
        // This is an exact float comparison: only a yaw of exactly 270 degrees marks the enemy as
        // facing left at start.
        if (charTransform.eulerAngles.y == 270f)
        {
            facingLeft = true;
        }
        if (messageToSendSelf != string.Empty)
        {
            SendMessage(messageToSendSelf);
        }
        if (this.GetType() != typeof(EnemyDomesticDroid))
        {
            AudioWrapper.PostEvent("ArmyRobot_Idle", this.gameObject);
        }
		// The coroutine waits one second so that messages sent in the meantime, such as Init_
		// calls, can set initialized first.
		StartCoroutine(WaitAndStartStuff());
    }

    /// <summary>
    /// After one second this starts a default patrol, unless something already initialized the
    /// enemy, put it in NIS or gave it no waypoints. bypassInit only sets the flag afterwards; it
    /// does not start anything.
    /// </summary>
    IEnumerator WaitAndStartStuff ()
	{
		yield return new WaitForSeconds(1f);
        if (!initialized && state != EnemyBipedAIState.NIS && waypoints.Length > 0)
        {
            Init_Patrol();
        }
        if (bypassInit)
        {
            initialized = true;
        }
	}

    public virtual void DomesticStart()
    {
    }

    /// <summary>
    /// With startPaused, atWaypoint is true and waypointAriveTime is still 0, so once Time.time
    /// passes 1 second the next Patrol call advances straight to waypoint index 1 and crossfades to
    /// Walk. Without waypoints it logs an error and keeps the current state.
    /// </summary>
    public void Init_Patrol()
    {
        initialized = true;
        if (startPaused)
        {
            atWaypoint = true;
        }
        if (waypoints.Length > 0)
        {
            state = EnemyBipedAIState.Patrolling;
            if (!atWaypoint)
            {
                if (debug) Debug.Log("Playing animation walk from init patrol");
                anim.Play("Walk");
            }
        }
        else
        {
            Debug.LogError("enemy unit set to patrol with no waypoints");
        }
    }

    public void Init_PatrolVertCoverOnly()
    {
        vertCoverOnly = true;
        Init_Patrol();
    }

    public void Init_PatrolBaseCoverOnly()
    {
        baseCoverOnly = true;
        willRush = false;
        Init_Patrol();
    }

    public void Init_PatrolBaseCoverOnlyNoCamera()
    {
        baseCoverOnly = true;
        shouldControlCamera = false;
        willRush = false;
        Init_Patrol();
    }

    public void Init_Idle()
    {
        initialized = true;
        state = EnemyBipedAIState.Idle;
    }

    public void Init_IdleCamoTutorial()
    {
        initialized = true;
        state = EnemyBipedAIState.Idle;
        camoTutorialEnemy = true;
    }

    /// <summary>
    /// Besides the Idle setup, this also switches debug logging on for this enemy.
    /// </summary>
    public void Init_IdleDontRush()
    {
        initialized = true;
        shouldControlCamera = false;
        state = EnemyBipedAIState.Idle;
        willRush = false;
        debug = true;
    }

    public void Init_IdleDontRushVertCoverOnly()
    {
        initialized = true;
        vertCoverOnly = true;
        shouldControlCamera = false;
        state = EnemyBipedAIState.Idle;
        willRush = false;
    }

    public void Init_IdleDontRushBaseCoverOnly()
    {
        initialized = true;
        baseCoverOnly = true;
        shouldControlCamera = false;
        state = EnemyBipedAIState.Idle;
        willRush = false;
    }

    public void Init_IdleLeft()
    {
        initialized = true;
        state = EnemyBipedAIState.Idle;
        charTransform.localEulerAngles = leftRotation;
        facingLeft = true;
    }

    /// <summary>
    /// Invulnerable has no handler in Update, so this enemy holds the CrouchWaver pose and the
    /// BlasterHit methods ignore it until another call changes state.
    /// </summary>
    private void Init_CrouchWaver()
    {
        initialized = true;
        vertCoverOnly = true;
        state = EnemyBipedAIState.Invulnerable;
        anim.Play("CrouchWaver");
    }

    public void Init_SetFriends(GameObject[] newFriends)
    {
        friends = newFriends;
    }

    /// <summary>
    /// Sets energyOnStart to 3 along with energy, so the health bar shows full at the new value.
    /// </summary>
    public void Init_BluePatrol()
    {
        SetToBlue();
        energy = 3f;
        energyOnStart = 3f;
        Init_Patrol();
    }

    public void SetToBlue()
    {
        foreach (Renderer rend in myRend)
        {
            rend.material = blueMat;
        }
    }

    private int scanTickNumber = 0;
	/// <summary>
	/// Rebuilds the health bar text, runs the current state's handler, then updates the distance,
	/// visibility latch, camera control and aggro. distanceToPlayer is written after the handler,
	/// so handlers that read it without recomputing see last frame's value.
	/// </summary>
	public virtual void Update()
	{
        screenPos = mainCam.WorldToScreenPoint(charTransform.position);
        // Screen points have y measured from the bottom and GUI rects from the top, so y is
        // flipped. The bar is 20% of the screen wide, centred on the enemy and placed 2% of the
        // screen height below it.
        healthBarBGRect = new Rect(screenPos.x - Screen.width * 0.1f, Screen.height - screenPos.y + Screen.height * 0.02f, Screen.width * 0.2f, 10);
        float energyPercent = energy / energyOnStart;
        healthString = "|";
        // Six slots: slot i is a dash when energyPercent*6 >= i. At half energy, 3 >= i gives
        // dashes for i = 0..3, so "|----  |". Any positive energy shows at least one dash, and
        // zero energy shows six spaces.
        for (int i = 0; i < 6; ++i)
        {
            if (energyPercent * 6f >= i && energyPercent > 0f)
            {
                healthString += "-";
            }
            else
            {
                healthString += " ";
            }
        }
        healthString += "|";
        switch (state)
        {
            case EnemyBipedAIState.Idle:
                Idle();
                break;
            case EnemyBipedAIState.Patrolling:
                Patrol();
                break;
            case EnemyBipedAIState.Attacking:
                Attacking();
                break;
            case EnemyBipedAIState.Advancing:
                Advancing();
                break;
            case EnemyBipedAIState.Hiding:
                Hiding();
                break;
            case EnemyBipedAIState.CoverHiding:
                CoverHiding();
                break;
            case EnemyBipedAIState.CoverAiming:
                CoverAiming();
                break;
            case EnemyBipedAIState.CoverVerticalHiding:
                CoverVerticalHiding();
                break;
            case EnemyBipedAIState.CoverVerticalAiming:
                CoverVerticalAiming();
                break;
            case EnemyBipedAIState.EnterRightVerticalCover:
                EnterRightVerticalCover();
                break;
            case EnemyBipedAIState.EnterLeftVerticalCover:
                EnterLeftVerticalCover();
                break;
            case EnemyBipedAIState.CoverVaulting:
                CoverVaulting();
                break;
            case EnemyBipedAIState.Alert:
                Alert();
                break;
            case EnemyBipedAIState.TakenDown:
                TakenDown();
                break;
            case EnemyBipedAIState.RunningForCover:
                MoveTowardsCover();
                break;
            case EnemyBipedAIState.RunningForVerticalCover:
                MoveTowardsVerticalCover();
                break;
            case EnemyBipedAIState.LookingForLostTarget:
                LookingForLostTarget();
                break;
        }
        distanceToPlayer = Vector3.Distance(this.transform.position, player.position);
        CheckVisibilityWithDelay();
        if (myCyberLine)
        {
            myCyberLine.SetPosition(0, hitColliderBody.transform.position);
            myCyberLine.SetPosition(1, myCyberComputer.position);
        }
        if (shouldControlCamera)
        {   
            // The 12-unit enter and 14-unit leave distances give a 2-unit band, so the combat
            // camera does not toggle on and off at one range. It is only taken when the camera is
            // not locked, in combat mode or in an elevator action.
            if (!amControllingCamera)
            {
                if (distanceToPlayer < 12f && !cam.locked && !cam.combatCam && !cam.elevatorAction)
                {
                    PlayerCameraController.instance.EnableCombatCamera(myTransform);
                    amControllingCamera = true;
                }
            }
            else if (distanceToPlayer > 14f)
            {
                DisableCombatCamera();
            }
        }
        // When the enemy ends up more than 20 units above or below the player, aggro is dropped,
        // the audio layer is told an angry enemy is gone, and the enemy returns to Idle.
        if (aggro && !wontForgetPlayer)
        {
            if (Mathf.Abs(this.transform.position.y - player.position.y) > 20f)
            {
                aggro = false;
                AudioWrapper.AngryEnemyDied();
                state = EnemyBipedAIState.Idle;
            }
        }
        if (aggro)
        {
            AudioWrapper.ImStillAngryAtYou();
        }
    }

    /// <summary>
    /// Latches isVisible once the renderer has been seen and visibilityWaitTime more seconds have
    /// passed. The renderer does not have to stay visible during the wait, and nothing resets the
    /// latch.
    /// </summary>
    public virtual void CheckVisibilityWithDelay()
    {
        if (!this.isVisible)
        {
            if (checkVisibilityRenderer.isVisible && !this.waitingForVis)
            {
                this.waitingForVis = true;
                this.visibilityTimer = Time.time;
            }
            else if (this.waitingForVis)
            {
                float newTime = this.visibilityTimer + this.visibilityWaitTime;
                if (newTime < Time.time)
                {
                    this.waitingForVis = false;
                    this.isVisible = true;
                }
            }
        }
    }

    public void DisableCombatCamera()
    {
        amControllingCamera = false;
        cam.DisableCombatCamera();
    }

    /// <summary>
    /// x moves at currentSpeed per second, but verticalVelocity (−4 by default) is applied each
    /// call as a raw displacement, not scaled by deltaTime. A currentSpeed of zero keeps the
    /// present facing; any other value turns the body toward the direction of travel.
    /// </summary>
    public void MoveController()
    {
        offsetAmount = new Vector3(currentSpeed * Time.deltaTime, verticalVelocity, 0f);
        controller.Move(offsetAmount);
        if (anim.IsPlaying("Walk"))
        {
            // At patrol speed currentSpeed/walkSpeed is 1, so the walk cycle plays at normal rate;
            // half speed plays it at half rate.
            anim["Walk"].speed = Mathf.Abs(currentSpeed / walkSpeed);
        }
        if (currentSpeed > 0f)
        {
            charTransform.localEulerAngles = rightRotation;
            facingLeft = false;
        }
        else if (currentSpeed < 0f)
        {
            charTransform.localEulerAngles = leftRotation;
            facingLeft = true;
        }
    }

    /// <summary>
    /// Changing the controller's size is followed by re-issuing the ignore calls for the body and
    /// head hit colliders.
    /// </summary>
    private void SetControllerSizeStandard()
    {
        controller.height = controllerStandardSize[0];
        controller.center = new Vector3(0f, controllerStandardSize[1], 0f);
        Physics.IgnoreCollision(controller, hitColliderBody);
        Physics.IgnoreCollision(controller, hitColliderHead);
    }

    private void SetControllerSizeCrouching()
    {
        controller.height = controllerCrouchSize[0];
        controller.center = new Vector3(0f, controllerCrouchSize[1], 0f);
        Physics.IgnoreCollision(controller, hitColliderBody);
        Physics.IgnoreCollision(controller, hitColliderHead);
    }

    public void TurnToFacePlayer()
    {
        if ((player.position.x - this.transform.position.x) > 0f)
        {
            charTransform.localEulerAngles = rightRotation;
            facingLeft = false;
        }
        else
        {
            charTransform.localEulerAngles = leftRotation;
            facingLeft = true;
        }
    }

    public void TurnRight()
    {
        charTransform.localEulerAngles = rightRotation;
        facingLeft = false;
    }

    public void TurnLeft()
    {
        charTransform.localEulerAngles = leftRotation;
        facingLeft = true;
    }

    /// <summary>
    /// Only copies the current Samus.state into recordedPlayerState when it differs; it triggers no
    /// other reaction.
    /// </summary>
    private void CheckForPlayerStateChange()
    {
        if (Samus.state != recordedPlayerState)
        {
            recordedPlayerState = Samus.state;
        }
    }

    private void RecordNewPlayerState()
    {
        recordedPlayerState = Samus.state;
    }

    /// <summary>
    /// Plays two steps per walk cycle. With footstep 1, a step plays when the cycle's fraction is
    /// between 0.22 and 0.7 and footstep becomes 2; past 0.7 the second step plays and it returns
    /// to 1. Example: 0.3 steps, 0.75 steps, then the wrap to 0.05 stays silent until 0.22.
    /// </summary>
    public void PlayWalkFootsteps()
    {
        float normTime = Mathf.Abs(this.anim["Walk"].normalizedTime % 1f);
        if (normTime < 0f)
        {
            normTime += 1f;
        }
        if (this.footstep == 1)
        {
            if ((normTime > 0.22f) && (normTime < 0.7f))
            {
                AudioWrapper.PostEvent("ArmyRobot_Footstep", this.gameObject);
                this.footstep = 2;
            }
        }
        else if (normTime > 0.7)
        {
            AudioWrapper.PostEvent("ArmyRobot_Footstep", this.gameObject);
            this.footstep = 1;
        }
    }

    /// <summary>
    /// Same two-step timing as PlayWalkFootsteps, read from the CrouchWalkFast clip used while
    /// running for base cover.
    /// </summary>
    public void PlayCrouchWalkFootsteps()
    {
        float normTime = Mathf.Abs(this.anim["CrouchWalkFast"].normalizedTime % 1f);
        if (normTime < 0f)
        {
            normTime += 1f;
        }
        if (this.footstep == 1)
        {
            if ((normTime > 0.22f) && (normTime < 0.7f))
            {
                AudioWrapper.PostEvent("ArmyRobot_Footstep", this.gameObject);
                this.footstep = 2;
            }
        }
        else if (normTime > 0.7)
        {
            AudioWrapper.PostEvent("ArmyRobot_Footstep", this.gameObject);
            this.footstep = 1;
        }
    }

    /// <summary>
    /// Same two-step timing, read from the Run clip used while running for vertical cover.
    /// </summary>
    public void PlayRunFootsteps()
    {
        float normTime = Mathf.Abs(this.anim["Run"].normalizedTime % 1f);
        if (normTime < 0f)
        {
            normTime += 1f;
        }
        if (this.footstep == 1)
        {
            if ((normTime > 0.22f) && (normTime < 0.7f))
            {
                AudioWrapper.PostEvent("ArmyRobot_Footstep", this.gameObject);
                this.footstep = 2;
            }
        }
        else if (normTime > 0.7)
        {
            AudioWrapper.PostEvent("ArmyRobot_Footstep", this.gameObject);
            this.footstep = 1;
        }
    }

    //State machine functions
    public void Idle()
    {
        ScanForPlayer();
        // When airborne, MoveController runs so the raw verticalVelocity pulls the idle enemy down
        // onto the ground.
        if (!controller.isGrounded)
        {
            MoveController();
        }
    }
    /// <summary>
    /// Walks toward the current waypoint on x only, keeping y and forcing z to 0. Within 0.1 units
    /// it stops, waits waypointWaitDuration, then advances the index with wraparound, so three
    /// waypoints run 0, 1, 2, 0.
    /// </summary>
    public void Patrol()
    {
        ScanForPlayer();
        if (!atWaypoint)
        {
            if (controller.isGrounded)
            {
                // On the ground, MoveTowards moves the enemy at walkSpeed per second, bypassing
                // the controller; in the air, MoveController applies gravity instead.
                myTransform.position = Vector3.MoveTowards(myTransform.position, new Vector3(waypoints[currentWaypointIndex].position.x, myTransform.position.y, 0f), walkSpeed * Time.deltaTime);
                if (anim.IsPlaying("Walk"))
                {
                    anim["Walk"].speed = Mathf.Abs(currentSpeed / walkSpeed);
                }
            }
            else
            {
                MoveController();
            }

            PlayWalkFootsteps();
            if (Mathf.Abs(this.transform.position.x - waypoints[currentWaypointIndex].position.x) > 0.1f)
            {
                if (waypoints[currentWaypointIndex].position.x > this.transform.position.x)
                {
                    currentSpeed = walkSpeed;
                    charTransform.localEulerAngles = rightRotation;
                    facingLeft = false;
                }
                else
                {
                    currentSpeed = -walkSpeed;
                    charTransform.localEulerAngles = leftRotation;
                    facingLeft = true;
                }
            }
            else
            {
                waypointAriveTime = Time.time;
                atWaypoint = true;
                anim.CrossFade("Idle");
                currentSpeed = 0f;
            }
        }
        else if (waypointAriveTime + waypointWaitDuration < Time.time)
        {
            if (currentWaypointIndex < waypoints.Length - 1)
            {
                currentWaypointIndex += 1;
            }
            else
            {
                currentWaypointIndex = 0;
            }
            atWaypoint = false;
            if (debug) Debug.Log("Playing animation walk from cover Patrol");
            anim.CrossFade("Walk");
        }
    }
    /// <summary>
    /// Raycasts every fifth call and only toward a player in front of the enemy's facing. The head
    /// ray is tried first; if it hits anything at all, the body ray is skipped even when the head
    /// ray struck something other than the player.
    /// </summary>
    public void ScanForPlayer()
    {
        scanTickNumber ++;
        if (scanTickNumber >= 5) { 
            scanTickNumber = 0;
            rayDirection = player.position - raycastOrigin.position;
            rayDirection2 = playerHead.position - raycastOrigin.position;
            if ((rayDirection.x < 0f && facingLeft) || (rayDirection.x > 0f && !facingLeft))
            {
                // Both rays reach 200 units and use the same layer mask. A hit counts only when
                // the struck object is tagged Player and isVisible has latched.
                if (Physics.Raycast(raycastOrigin.position, rayDirection2, out hit, 200f, -16389))
                {
                    if ((hit.transform.tag == "Player") && isVisible)
                    {
                        if (debug) Debug.Log("spotted from Scan function, saw head");
                        PlayerSpotted();
                        TellFrindsPlayerWasSpotted();
                    }
                }
                else if (Physics.Raycast(raycastOrigin.position, rayDirection, out hit, 200f, -16389) && hit.transform.tag == "Player" && isVisible)
                {
                    if (debug) Debug.Log("spotted from Scan function, saw body");
                    PlayerSpotted();
                    TellFrindsPlayerWasSpotted();
                }
            }
        }
    }
    /// <summary>
    /// Two triggers: within 4 units on x the player's emittedSound must exceed 0.8; within 20 units
    /// any weapon fire is enough. Each trigger spots the player and alerts friends separately, so
    /// both can fire in one call.
    /// </summary>
    private void ListenForPlayer()
    {
        if (Mathf.Abs(this.transform.position.x - player.position.x) < 4f && playerScript.emittedSound > 0.8f)
        {
            if (debug) Debug.Log("spotted from listen");
            PlayerSpotted();
            TellFrindsPlayerWasSpotted();
        }
        if (Mathf.Abs(this.transform.position.x - player.position.x) < 20f && playerScript.firingWeapon)
        {
            if (debug) Debug.Log("spotted from listen");
            PlayerSpotted();
            TellFrindsPlayerWasSpotted();
        }
    }
    /// <summary>
    /// Lets a friend pull this enemy into the audio layer's aggro list without a sighting, and
    /// exempts it from the vertical-distance aggro reset in Update.
    /// </summary>
    public void AddMeToAggroListManually()
    {
        wontForgetPlayer = true;
        AudioWrapper.AddEnemyToAgroList(this.gameObject);
    }
    /// <summary>
    /// First sighting only. Turns on combat audio and aggro, then, unless the player is Hiding,
    /// rolls 0..59 for each kind of cover found and acts on the highest roll. A player who is
    /// Hiding leaves the enemy aggro but in its current state.
    /// </summary>
    public virtual void PlayerSpotted()
    {
        if (!aggro)
        {
            Debug.Log("Setting switch from enemybiped");
            AudioWrapper.SetSwitch("Idle", "combat", this.gameObject);
            if (!wontForgetPlayer)
            {
                AudioWrapper.EnemySpottedPlayer(this.gameObject);
                wontForgetPlayer = true;
            }
            else
            {
                AudioWrapper.EnemySpottedPlayer();
            }
            aggro = true;
            if (debug) Debug.Log("Player spotted");
            if (Samus.state != Samus.State.Hiding)
            {
                RecordNewPlayerState();
                float pGiveCover = 0f;
                float pGiveFire = 0f;
                float pGiveChargeFrontCover = 0f;
                float pGiveChargeRearCover = 0f;
                float pGiveChargefrontUncovered = 0f;
                float pGiveChargeRearUncovered = 0f;
                // Cleared so the front-cover search below is the only thing that can set it;
                // branch 3 then claims that result.
                cover = null;
                if (SearchForCoverBetweenMeAndPlayer())
                {
                    pGiveCover = UnityEngine.Random.Range(0, 60);
                }
                if (SearchForBackCover())
                {
                    pGiveChargeRearCover = UnityEngine.Random.Range(0, 60);
                }
                if (SearchForVerticalCoverBetweenMeAndPlayer())
                {
                    pGiveChargeFrontCover = UnityEngine.Random.Range(0, 60);
                }
                if (SearchForBackVerticalCover())
                {
                    pGiveChargeRearUncovered = UnityEngine.Random.Range(0, 60);
                }
                // pGiveFire starts at 0, so without willFireFirst, attacking in place wins only
                // when every cover weight is 0. willFireFirst's 101 beats any roll, since rolls
                // top out at 59.
                if (!willRush)
                {
                    pGiveFire = 0f;
                }
                if (willFireFirst)
                {
                    pGiveFire = 101f;
                }
                if (debug)
                {
                    Debug.Log("and the probabilities are: ");
                    Debug.Log(pGiveFire);
                    Debug.Log(pGiveChargeFrontCover);
                    Debug.Log(pGiveChargeRearUncovered);
                    Debug.Log(pGiveCover);
                    Debug.Log(pGiveChargeRearCover);
                    Debug.Log(pGiveChargefrontUncovered);
                }
                // The index order decides what each branch does: 0 attack, 1 vertical cover ahead,
                // 2 vertical cover behind, 3 base cover ahead, 4 base cover behind, 5 hide.
                float[] myArray = new float[6] { pGiveFire, pGiveChargeFrontCover, pGiveChargeRearUncovered, pGiveCover, pGiveChargeRearCover, pGiveChargefrontUncovered };
                int possibilityChoice = 0;
                float highestPossibility = 0f;
                // Strict greater-than makes ties go to the lower index, and when all weights are
                // 0, index 0 (attack) wins. Example: cover 42 and rear cover 17 choose index 3, a
                // crouched run to the front cover.
                for (int i = 0; i < myArray.Length; i++)
                {
                    if (myArray[i] > highestPossibility)
                    {
                        possibilityChoice = i;
                        highestPossibility = myArray[i];
                    }
                }

                if (!canCloak)
                {
                    if (possibilityChoice == 0)
                    {
                        TurnToFacePlayer();
                        // Random.Range with ints excludes its upper bound, so a volley is 2 to 5
                        // shots.
                        shotsThisVolley = UnityEngine.Random.Range(2, 6);
                        state = EnemyBipedAIState.Attacking;
                        anim.CrossFade("Idle");
                    }
                    else if (possibilityChoice == 1)
                    {
                        anim.CrossFade("Run");
                        cover = vertCover;
                        ReserveCoverSpot();
                        footstep = 1;
                        state = EnemyBipedAIState.RunningForVerticalCover;
                    }
                    else if (possibilityChoice == 2)
                    {
                        anim.CrossFade("Run");
                        vertCover = backVertCover;
                        cover = vertCover;
                        ReserveCoverSpot();
                        footstep = 1;
                        state = EnemyBipedAIState.RunningForVerticalCover;
                    }
                    else if (possibilityChoice == 3)
                    {
                        anim.CrossFade("CrouchWalkFast");
                        // Only the front base-cover branch shrinks the controller to crouch
                        // height; the rear-cover branch below keeps its current size.
                        SetControllerSizeCrouching();
                        ReserveCoverSpot();
                        footstep = 1;
                        state = EnemyBipedAIState.RunningForCover;
                    }
                    else if (possibilityChoice == 4)
                    {
                        anim.CrossFade("CrouchWalkFast");
                        cover = backCover;
                        ReserveCoverSpot();
                        footstep = 1;
                        state = EnemyBipedAIState.RunningForCover;
                    }
                    else if (possibilityChoice == 5)
                    {
                        Hide();
                    }
                }
                else
                {
                    Hide();
                }
            }
        }
    }

    /// <summary>
    /// Aims at the head when the player is in a cover state or crouching, and at the chest
    /// otherwise. AimAtPlayer, CoverAimAtPlayer and FireWeapon all read the result.
    /// </summary>
    private void ShouldIAimAtHeadOrChest()
    {
        if (((Samus.state == Samus.State.CoverHiding) || (Samus.state == Samus.State.CoverAiming)) || (playerScript.crouching == true))
        {
            aimAtHead = true;
        }
        else
        {
            aimAtHead = false;
        }
    }

    /// <summary>
    /// Turns the vertical offset between this enemy's chest and the target into the aim clip's
    /// time. atan(|y|/|x|) gives radians, negative when the chest is below the target, clamped to
    /// ±1, minus aimOffset, then mapped by (angle+1)/2. Example: 1 up and 2 across gives
    /// 0.4636−0.1, so 0.68.
    /// </summary>
    private void AimAtPlayer()
    {
        Vector3 targetAimVector;
        if (aimAtHead)
        {
            targetAimVector = (myChest.position - playerHead.position);
        }
        else
        {
            targetAimVector = (myChest.position - player.position);
        }
        float targetAngle = Mathf.Atan(Mathf.Abs(targetAimVector.y) / Mathf.Abs(targetAimVector.x));
        if (targetAimVector.y < 0f)
        {
            targetAngle *= -1f;
        }
        targetAngle = Mathf.Clamp(targetAngle, -1f, 1f) - aimOffset;
        weaponAimAnim.normalizedTime = (targetAngle + 1f) / 2f;
    }

    /// <summary>
    /// Like AimAtPlayer but measured from the head, and a head above the target flattens the angle
    /// to 0. The angle is clamped to 0..1 radians and used directly as the cover aim clip's time.
    /// </summary>
    private void CoverAimAtPlayer()
    {
        Vector3 targetAimVector;
        if (aimAtHead)
        {
            targetAimVector = (myHead.position - playerHead.position);
        }
        else
        {
            targetAimVector = (myHead.position - player.position);
        }
        float targetAngle = Mathf.Atan(Mathf.Abs(targetAimVector.y) / Mathf.Abs(targetAimVector.x));
        if (targetAimVector.y > 0f)
        {
            targetAngle = 0f;
        }
        targetAngle = Mathf.Clamp(targetAngle, 0f, 1f);
        coverAimAnim.normalizedTime = targetAngle;
    }

    /// <summary>
    /// Sends PlayerSpottedByFriend to every friend and AddMeToAggroListManually to every music
    /// friend, skipping null entries, this GameObject and its parent.
    /// </summary>
    public void TellFrindsPlayerWasSpotted()
    {
        foreach (GameObject friend in friends)
        {
            if (friend && friend != base.gameObject && friend != base.transform.parent.gameObject)
            {
                friend.SendMessage("PlayerSpottedByFriend");
            }
        }
        foreach (GameObject musicFriend in musicFriends)
        {
            if (musicFriend && musicFriend != base.gameObject && musicFriend != base.transform.parent.gameObject)
            {
                musicFriend.SendMessage("AddMeToAggroListManually");
            }
        }
    }

    /// <summary>
    /// Only an enemy that is Patrolling, Idle or Init reacts. One already in combat keeps its own
    /// plan.
    /// </summary>
    private void PlayerSpottedByFriend()
    {
        if ((state == EnemyBipedAIState.Patrolling) || (state == EnemyBipedAIState.Idle) || (state == EnemyBipedAIState.Init))
        {
            PlayerSpotted();
        }
    }

    /// <summary>
    /// Waits 0.5 seconds from shotClock, then calls Hide. The assignment after Hide replaces Hiding
    /// with Attacking, while Hide's collider changes and its re-rolled hideDurration stay in
    /// effect.
    /// </summary>
    public void Alert()
    {
        if (shotClock + 0.5f < Time.time)
        {
            Hide();
            shotClock = Time.time;
            state = EnemyBipedAIState.Attacking;
            hideDurration = UnityEngine.Random.Range(1f, 2f);
            hitPlayer = false;
        }
    }

    /// <summary>
    /// A takedown only works from behind: when the player's x lies on the side the enemy faces, it
    /// returns at once. Otherwise the player is told to stab, energy drops to 0, and the enemy
    /// either forwards PlayerWantsTakeDown or plays its taken-down clip.
    /// </summary>
    public virtual void IWantToStabYou(Samus s)
    {
        if ((facingLeft && Samus.instance.myTransform.position.x < myTransform.position.x) || (!facingLeft && Samus.instance.myTransform.position.x > myTransform.position.x))
        {
            return;
        }
        else
        {
            s.StabMeThenBro(false, myTransform.position.x);
            energy = 0f;
            if (this.GetType() == typeof(SecurityDroid_Glitching))
            {
                SendMessage("PlayerWantsTakeDown");
            }
            else
            {
                anim.Play("TakenDownBehind");
                state = EnemyBipedAIState.TakenDown;
            }
        }
    }
    /// <summary>
    /// NIS has no handler in Update, so switching to it freezes the state machine during the
    /// 0.4-second wait before the death clip and teardown.
    /// </summary>
    private IEnumerator ImVaultingOnYouBro ()
    {
        state = EnemyBipedAIState.NIS;
        yield return new WaitForSeconds(0.4f);
        // Unparenting the animated object lets it keep playing the death clip on its own.
        anim.transform.parent = null;
        anim.Play("CoverDie");
        StartCoroutine(DestroyAllMyBits());
    } 
    /// <summary>
    /// The aim weight climbs at 4 per second, so 0 to 1 takes 0.25 seconds, and no shot fires until
    /// it reaches 1 and no hide clip is enabled. Once holdDurrationAfterShots passes after the last
    /// shot, the volley ends and DecideWhatToDoOn_AfterShotVolly runs.
    /// </summary>
    public void Attacking()
    {
        TurnToFacePlayer();
        weaponAimAnim.enabled = true;
        AimAtPlayer();
        if (!hideAnim.enabled)
        {
            if (weaponAimAnim.weight < 1f)
            {
                weaponAimAnim.weight = Mathf.MoveTowards(weaponAimAnim.weight, 1f, Time.deltaTime * 4f);
            }
            else
            {
                if (thisShot <= shotsThisVolley && shotClock + timeBetweenShots < Time.time && !hitPlayer)
                {
                    // The first shot needs timeBeforeFirstShot plus timeBetweenShots since
                    // shotClock: 0.1 + 0.3 = 0.4 seconds with the defaults. Later shots need only
                    // timeBetweenShots.
                    if ((thisShot == 1 && timeBeforeFirstShot + shotClock + timeBetweenShots < Time.time) || thisShot > 1)
                    {
                        FireWeapon();
                        thisShot += 1;
                        shotClock = Time.time;
                    }
                }
                if (shotClock + holdDurrationAfterShots < Time.time)
                {
                    DecideWhatToDoOn_AfterShotVolly();
                }
            }
        }
    }
    /// <summary>
    /// Two phases. While cantFindPlayer is set it waits until 4 seconds pass, the player stops
    /// Hiding, or the enemy is shot. It then waits 1.5 seconds more and decides again, fading the
    /// aim pose out the whole time.
    /// </summary>
    public void LookingForLostTarget()
    {
        weaponAimAnim.weight = Mathf.MoveTowards(weaponAimAnim.weight, 0f, Time.deltaTime * 4f);
        if (cantFindPlayer)
        {
            if (shotClock + 4f < Time.time || Samus.state != Samus.State.Hiding || wasShot)
            {
                cantFindPlayer = false;
                shotClock = Time.time;
            }
        }
        else
        {
            if (shotClock + 1.5f < Time.time)
            {
                DecideWhatToDoOn_AfterShotVolly();
            }
        }
    }
    /// <summary>
    /// Walks toward the player at walkSpeed while firing with the same shot timing as Attacking.
    /// The volley-end check runs every frame, so the decision comes holdDurrationAfterShots after
    /// the latest shot.
    /// </summary>
    public void Advancing()
    {
        TurnToFacePlayer();
        AimAtPlayer();
        if (facingLeft)
        {
            currentSpeed = -walkSpeed;
        }
        else
        {
            currentSpeed = walkSpeed;
        }
        MoveController();
        PlayWalkFootsteps();
        if (thisShot <= shotsThisVolley && shotClock + timeBetweenShots < Time.time && !hitPlayer)
        {
            if ((thisShot == 1 && timeBeforeFirstShot + shotClock + timeBetweenShots < Time.time) || thisShot > 1)
            {
                FireWeapon();
                thisShot += 1;
                shotClock = Time.time;
            }
        }
        if (shotClock + holdDurrationAfterShots < Time.time)
        {
            DecideWhatToDoOn_AfterAdvancingVolly();
        }
        // A controller velocity of exactly zero, for example when blocked, switches to the Idle
        // clip and zeroes the speed; the next frame sets the speed again.
        if (controller.velocity == Vector3.zero)
        {
            anim.CrossFade("Idle");
            currentSpeed = 0f;
        }
    }
    /// <summary>
    /// Turning off the controller and both hit colliders means incoming shots cannot reach
    /// BlasterHitHead or BlasterHitBody while hidden. DecideWhatToDoOn_ExitHiding turns them back
    /// on.
    /// </summary>
    private void Hide()
    {
        OnHide();
        hideDurration = UnityEngine.Random.Range(1f, 2f);
        state = EnemyBipedAIState.Hiding;
        controller.enabled = false;
        hitColliderBody.enabled = false;
        hitColliderHead.enabled = false;
        shotClock = Time.time;
        if (facingLeft)
        {
            anim.Play("WeaponHideL");
            hideLeftAnim.speed = 3f;
        }
        else
        {
            anim.Play("WeaponHide");
            hideAnim.speed = 3f;
        }
    }

    /// <summary>
    /// Plays the same hide clip backwards from its end at speed −3. Hiding watches for its time to
    /// reach 0 and then finishes the exit.
    /// </summary>
    private void Unhide()
    {

        OnUnhide();
        unhiding = true;
        if (facingLeft)
        {
            hideLeftAnim.enabled = true;
            hideLeftAnim.weight = 1f;
            hideLeftAnim.normalizedTime = 1f;
            hideLeftAnim.speed = -3f;
        }
        else
        {
            hideAnim.enabled = true;
            hideAnim.weight = 1f;
            hideAnim.normalizedTime = 1f;
            hideAnim.speed = -3f;
        }
    }

    public virtual void OnHide()
    {
    }

    public virtual void OnUnhide()
    {
    }

    /// <summary>
    /// Phase one waits hideDurration seconds (1 to 2, from Hide) and starts Unhide. Phase two waits
    /// for the reversed clip matching the current facing to reach time 0.
    /// </summary>
    public void Hiding()
    {
        if (!unhiding)
        {
            if (shotClock + hideDurration < Time.time)
            {
                shotClock = Time.time;
                Unhide();
            }
        }
        else
        {
            if ((facingLeft && hideLeftAnim.normalizedTime <= 0f) || (!facingLeft && hideAnim.normalizedTime <= 0f))
            {
                DecideWhatToDoOn_ExitHiding();
            }
        }
    }

    /// <summary>
    /// Finds a base Cover object on the player's side of the enemy within 6 units on x whose near
    /// side is free: a cover to the left needs its right side free, one to the right its left side.
    /// The sphere returns colliders by bounds, so a candidate whose centre is 6 or more units away
    /// ends the search with false.
    /// </summary>
    private bool SearchForCoverBetweenMeAndPlayer()
    {
        //Is there cover that's between me and the player?
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, 6f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            Vector3 testPosition = hitColliders[i].transform.position;
            if (hitColliders[i].tag == "Cover" && !vertCoverOnly)
            {
                if (((testPosition.x < this.transform.position.x) && (player.position.x < this.transform.position.x)) || ((testPosition.x > this.transform.position.x) && (player.position.x > this.transform.position.x)))
                {
                    if (Mathf.Abs(testPosition.x - this.transform.position.x) < 6f)
                    {
                        bool rightSideTestPosition = false;
                        if (hitColliders[i].transform.position.x > myTransform.position.x)
                        {
                            rightSideTestPosition = true;
                        }
                        CoverSlotHolder testCoverSlot = hitColliders[i].GetComponent<CoverSlotHolder>();
                        if (!rightSideTestPosition && testCoverSlot.rightSideFree || rightSideTestPosition && testCoverSlot.leftSideFree)
                        {
                            //Found cover that's between me and the player
                            cover = hitColliders[i];
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds base cover on the side away from the player, within 3 units on x. Unlike the front
    /// search, the free side it requires is the far one: right side for cover on the right, left
    /// side for cover on the left. The result goes into backCover, not cover.
    /// </summary>
    private bool SearchForBackCover()
    {
        //Is there cover available behind the enemy?
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, 6f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            Vector3 testPosition = hitColliders[i].transform.position;
            if (hitColliders[i].tag == "Cover" && !vertCoverOnly)
            {
                if (((testPosition.x > this.transform.position.x) && (player.position.x < this.transform.position.x)) || ((testPosition.x < this.transform.position.x) && (player.position.x > this.transform.position.x)))
                {
                    if (Mathf.Abs(testPosition.x - this.transform.position.x) < 3f)
                    {
                        bool rightSideTestPosition = false;
                        if (hitColliders[i].transform.position.x > myTransform.position.x)
                        {
                            rightSideTestPosition = true;
                        }
                        CoverSlotHolder testCoverSlot = hitColliders[i].GetComponent<CoverSlotHolder>();
                        if (rightSideTestPosition && testCoverSlot.rightSideFree || !rightSideTestPosition && testCoverSlot.leftSideFree)
                        {
                            backCover = hitColliders[i];
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds VerticalCover within 6 units on x, with no check on which side the player is. It
    /// applies the same free-side rule as the front base-cover search and stores the result in
    /// vertCover.
    /// </summary>
    private bool SearchForVerticalCoverBetweenMeAndPlayer()
    {
        //Is there cover that's between me and the player?
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, 6f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            Vector3 testPosition = hitColliders[i].transform.position;
            if (hitColliders[i].tag == "VerticalCover" && !baseCoverOnly)
            {
                if (Mathf.Abs(testPosition.x - this.transform.position.x) < 6f)
                {
                    bool rightSideTestPosition = false;
                    if (hitColliders[i].transform.position.x > myTransform.position.x)
                    {
                        rightSideTestPosition = true;
                    }
                    CoverSlotHolder testCoverSlot = hitColliders[i].GetComponent<CoverSlotHolder>();
                    if (!rightSideTestPosition && testCoverSlot.rightSideFree || rightSideTestPosition && testCoverSlot.leftSideFree)
                    {
                        vertCover = hitColliders[i];
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds VerticalCover behind the enemy, away from the player, within 3 units, with the
    /// far-side rule used by SearchForBackCover. The result goes into backVertCover; the decision
    /// code copies it into vertCover when chosen.
    /// </summary>
    private bool SearchForBackVerticalCover()
    {
        //Is there cover available behind the enemy?
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, 6f);
        for (int i = 0; i < hitColliders.Length; i++)
        {
            Vector3 testPosition = hitColliders[i].transform.position;
            if (hitColliders[i].tag == "VerticalCover" && !baseCoverOnly)
            {
                if (((testPosition.x > this.transform.position.x) && (player.position.x < this.transform.position.x)) || ((testPosition.x < this.transform.position.x) && (player.position.x > this.transform.position.x)))
                {
                    if (Mathf.Abs(testPosition.x - this.transform.position.x) < 3f)
                    {
                        bool rightSideTestPosition = false;
                        if (hitColliders[i].transform.position.x > myTransform.position.x)
                        {
                            rightSideTestPosition = true;
                        }
                        CoverSlotHolder testCoverSlot = hitColliders[i].GetComponent<CoverSlotHolder>();
                        if (rightSideTestPosition && testCoverSlot.rightSideFree || !rightSideTestPosition && testCoverSlot.leftSideFree)
                        {
                            if (debug) Debug.Log("we have found vert cover behind us");
                            backVertCover = hitColliders[i];
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// While running for vertical cover, cover is first replaced by vertCover, so both run states
    /// steer toward the object they are heading for.
    /// </summary>
    private void TurnToFaceCover()
    {
        if (state == EnemyBipedAIState.RunningForVerticalCover)
        {
            cover = vertCover;
        }
        if ((cover.transform.position.x - transform.position.x) > 0f)
        {
            charTransform.localEulerAngles = rightRotation;
            facingLeft = false;
        }
        else
        {
            charTransform.localEulerAngles = leftRotation;
            facingLeft = true;
        }
    }

    /// <summary>
    /// Runs at 4 units per second toward vertCover. If the cover lies away from the player, entry
    /// happens when the trigger behind the direction of travel touches it; otherwise, when the
    /// trigger on the player's side touches. Touching base cover on the way starts a base-cover
    /// entry instead.
    /// </summary>
    public void MoveTowardsVerticalCover()
    {
        TurnToFaceCover();
        if (facingLeft)
        {
            currentSpeed = -4f;
        }
        else
        {
            currentSpeed = 4f;
        }
        MoveController();
        PlayRunFootsteps();
        Vector3 coverPos = vertCover.transform.position;
        if ((coverPos.x > transform.position.x && player.position.x < transform.position.x) || (coverPos.x < transform.position.x && player.position.x > transform.position.x))
        {
            if (coverColliderRightScript.isVerticalColliding && facingLeft)
            {
                BeginEnterRightVerticalCover();
            }
            else if (coverColliderLeftScript.isVerticalColliding && !facingLeft)
            {
                BeginEnterLeftVerticalCover();
            }
        }
        else
        {
            if (coverColliderRightScript.isVerticalColliding && player.position.x > transform.position.x)
            {
                BeginEnterRightVerticalCover();
            }
            else if (coverColliderLeftScript.isVerticalColliding && player.position.x < transform.position.x)
            {
                BeginEnterLeftVerticalCover();
            }
        }
        if (facingLeft && coverColliderLeftScript.isColliding)
        {
            StartCoroutine(EnterLeftCover());
        }
        if (!facingLeft && coverColliderRightScript.isColliding)
        {
            StartCoroutine(EnterRightCover());
        }
    }

    /// <summary>
    /// Claims a side of the target cover based only on where the player is relative to the enemy:
    /// the left side when the player is to its right, the right side when the player is to its
    /// left. Example: enemy at x 5, player at 12 gives ClaimLeftSide, wherever the cover is.
    /// </summary>
    private void ReserveCoverSpot()
    {
        CoverSlotHolder testCoverSlot = cover.GetComponent<CoverSlotHolder>();
        if (cover.transform.position.x > myTransform.position.x)
        {
            if (Samus.instance.myTransform.position.x > myTransform.position.x)
            {
                testCoverSlot.ClaimLeftSide(this);
            }
            else
            {
                testCoverSlot.ClaimRightSide(this);
            }
        }
        else
        {
            if (Samus.instance.myTransform.position.x < myTransform.position.x)
            {
                testCoverSlot.ClaimRightSide(this);
            }
            else
            {
                testCoverSlot.ClaimLeftSide(this);
            }
        }
    }

    private void BeginEnterRightVerticalCover()
    {
        TurnToFacePlayer();
        anim.Play("VerticalCoverEnterLeft");
        anim["VerticalCoverEnterLeft"].speed = 2f;
        state = EnemyBipedAIState.EnterRightVerticalCover;
    }

    private void BeginEnterLeftVerticalCover()
    {
        TurnToFacePlayer();
        anim.CrossFade("VerticalCoverEnter", 0.2f);
        anim["VerticalCoverEnter"].speed = 2f;
        state = EnemyBipedAIState.EnterLeftVerticalCover;
    }

    /// <summary>
    /// Slides 0.1 units per frame, not scaled by time, toward 0.9 left of the touched collider.
    /// Example: collider at 10 gives target 9.1, three frames from 8.8. On arrival it sets the
    /// pop-up clip to its end at speed −5, so the enemy drops into the hidden pose.
    /// </summary>
    public void EnterRightVerticalCover()
    {
        float xPos = Mathf.MoveTowards(myTransform.position.x, coverColliderRightScript.otherCollider.transform.position.x - verticalCoverRightOffset, 0.1f);
        myTransform.position = new Vector3(xPos, myTransform.position.y, myTransform.position.z);
        if (Mathf.Approximately(xPos, coverColliderRightScript.otherCollider.transform.position.x - verticalCoverRightOffset))
        {
            shotClock = Time.time;
            hideDurration = UnityEngine.Random.Range(1, 3);
            anim["VerticalCoverPopUp"].enabled = true;
            anim["VerticalCoverPopUp"].weight = 1f;
            anim["VerticalCoverPopUp"].normalizedTime = 1f;
            anim["VerticalCoverPopUp"].speed = -5f;
            state = EnemyBipedAIState.CoverVerticalHiding;
        }
    }

    /// <summary>
    /// Mirror of EnterRightVerticalCover: the target is 0.55 units right of the left trigger's
    /// collider, and the left pop-up clip is played backwards.
    /// </summary>
    public void EnterLeftVerticalCover()
    {
        float xPos = Mathf.MoveTowards(myTransform.position.x, coverColliderLeftScript.otherCollider.transform.position.x - verticalCoverLeftOffset, 0.1f);
        myTransform.position = new Vector3(xPos, myTransform.position.y, myTransform.position.z);
        if (Mathf.Approximately(xPos, coverColliderLeftScript.otherCollider.transform.position.x - verticalCoverLeftOffset))
        {
            shotClock = Time.time;
            hideDurration = UnityEngine.Random.Range(1, 3);
            anim["VerticalCoverPopUpLeft"].enabled = true;
            anim["VerticalCoverPopUpLeft"].weight = 1f;
            anim["VerticalCoverPopUpLeft"].normalizedTime = 1f;
            anim["VerticalCoverPopUpLeft"].speed = -5f;
            state = EnemyBipedAIState.CoverVerticalHiding;
        }
    }

    /// <summary>
    /// shotClock is set to 0 here, but CoverVerticalAiming resets it every frame while the pop-up
    /// plays, so the first-shot delay counts from when the pop-up ends. The aim clip starts
    /// disabled at time 0.5 with weight 0.
    /// </summary>
    private void CoverVerticalEnableAiming()
    {
        ShouldIAimAtHeadOrChest();
        shotsThisVolley = UnityEngine.Random.Range(2, 6);
        shotClock = 0f;
        thisShot = 1;
        // Facing right uses the clip named PopUpLeft and facing left the one named PopUp;
        // CoverVerticalDisableAiming uses the same pairing.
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
        state = EnemyBipedAIState.CoverVerticalAiming;
    }

    /// <summary>
    /// A player more than 11 units away keeps resetting shotClock, so the enemy stays hidden until
    /// the player comes closer. A stunned player ends the hide at once.
    /// </summary>
    public void CoverVerticalHiding()
    {
        CheckForPlayerStateChange();
        wasShot = false;
        if (distanceToPlayer > 11f)
        {
            shotClock = Time.time;
        }
        if (((shotClock + hideDurration) < Time.time) || (Samus.state == Samus.State.Stunned))
        {
            DecideWhatToDoOn_VerticalCoverFinishedHiding();
        }
        if ((Samus.state == Samus.State.CoverVaulting) && !chargeDefense)
        {
            chargeDefense = true;
            shotClock = Time.time;
        }
        // distanceToPlayer here still holds last frame's value from Update, so this asks whether
        // the player came more than 1 unit closer since then, at least 1 second after the vault
        // began.
        if (((chargeDefense && ((shotClock + 1f) < Time.time)) && ((Vector3.Distance(base.transform.position, player.position)) < (distanceToPlayer - 1f))))
        {
            DecideWhatToDoOn_PlayerChargingVerticalCover();
            chargeDefense = false;
        }
    }

    /// <summary>
    /// While the pop-up plays, aim weight rises over its last 30%: time 0.85 gives (0.85−0.7)/0.3 =
    /// 0.5. Afterwards the enemy aims and fires the volley, then ducks once the last shot is 3
    /// seconds old or 0.5 seconds after being hit.
    /// </summary>
    public void CoverVerticalAiming()
    {
        if (((anim.IsPlaying("VerticalCoverPopUp") && facingLeft) || (anim.IsPlaying("VerticalCoverPopUpLeft") && !facingLeft)))
        {
            if (!facingLeft)
            {
                if (anim["VerticalCoverPopUp"].normalizedTime > 0.7f)
                {
                    weaponAimAnim.weight = Mathf.Lerp(0f, 1f, (anim["VerticalCoverPopUp"].normalizedTime - 0.7f) / 0.3f);
                }
            }
            else
            {
                if (anim["VerticalCoverPopUpLeft"].normalizedTime > 0.7f)
                {
                    weaponAimAnim.weight = Mathf.Lerp(0f, 1f, (anim["VerticalCoverPopUpLeft"].normalizedTime - 0.7f) / 0.3f);
                }
            }
            shotClock = Time.time;
        }
        else
        {
            weaponAimAnim.enabled = true;
            weaponAimAnim.speed = 0f;
            weaponAimAnim.weight = 1f;
            AimAtPlayer();
            if (thisShot == 1)
            {
                if (timeBeforeFirstShot + shotClock < Time.time)
                {
                    FireWeapon();
                    thisShot += 1;
                    shotClock = Time.time;
                }
            }
            else if (thisShot <= shotsThisVolley && (shotClock + timeBetweenShots < Time.time) && !hitPlayer && !wasShot)
            {
                FireWeapon();
                thisShot += 1;
                shotClock = Time.time;
            }
            // With 3 shots the exit test first passes at thisShot 3, but the third shot comes 0.3
            // seconds later and resets shotClock. So all three fire and the duck follows 3 seconds
            // after the last.
            if ((thisShot >= shotsThisVolley && (shotClock + holdDurrationAfterShotsInCover < Time.time)) || (wasShot && timeAtShot + 0.5f < Time.time))
            {
                wasShot = false;
                shotClock = Time.time;
                CoverVerticalDisableAiming();
            }
        }
    }

    /// <summary>
    /// anim.Stop clears every playing clip, and the pop-up clip matching the facing is played back
    /// from its end at −5 into the hidden pose. The next hide lasts 2 to 4 seconds, since the int
    /// range excludes 5.
    /// </summary>
    private void CoverVerticalDisableAiming()
    {
        hideDurration = UnityEngine.Random.Range(2, 5);
        anim.Stop();
        weaponAimAnim.weight = 0f;
        weaponAimAnim.speed = 0f;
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
        state = EnemyBipedAIState.CoverVerticalHiding;
    }

    /// <summary>
    /// Crouch-runs at 5 units per second toward cover. If the cover lies away from the player,
    /// touching it starts a vault over it; otherwise touching it slides the enemy into its hidden
    /// spot.
    /// </summary>
    public void MoveTowardsCover()
    {
        TurnToFaceCover();
        if (facingLeft)
        {
            currentSpeed = -5f;
        }
        else
        {
            currentSpeed = 5f;
        }
        MoveController();
        PlayCrouchWalkFootsteps();
        Vector3 coverPos = cover.transform.position;
        if (debug) Debug.Log(coverPos);
        if ((coverPos.x > transform.position.x && player.position.x < transform.position.x) || (coverPos.x < transform.position.x && player.position.x > transform.position.x))
        {
            if (facingLeft && coverColliderLeftScript.isColliding)
            {
                anim.Play("CoverVault");
                state = EnemyBipedAIState.CoverVaulting;
            }
            if (!facingLeft && coverColliderRightScript.isColliding)
            {
                anim.Play("CoverVault");
                state = EnemyBipedAIState.CoverVaulting;
            }
        }
        else
        {
            if (debug) Debug.Log(cover.gameObject.name);
            if (facingLeft && coverColliderLeftScript.isColliding)
            {
                StartCoroutine(EnterLeftCover());
            }
            if (!facingLeft && coverColliderRightScript.isColliding)
            {
                StartCoroutine(EnterRightCover());
            }
        }
    }

    /// <summary>
    /// Each frame this slides 0.1 units toward one unit left of the touched collider, then snaps
    /// the Cover clip to its end and enters CoverHiding. The loop needs otherColliderto stay set
    /// until the enemy arrives.
    /// </summary>
    private IEnumerator EnterRightCover()
    {
        charTransform.localEulerAngles = rightRotation;
        shotClock = Time.time;
        hideDurration = UnityEngine.Random.Range(1, 3);
        anim.CrossFade("Cover", 0.2f);
        float xPos = myTransform.position.x;
        while (!Mathf.Approximately(xPos, coverColliderRightScript.otherCollider.transform.position.x - coverRightOffset.x))
        {
            Debug.Log("Sliding into cover position");
            xPos = Mathf.MoveTowards(myTransform.position.x, coverColliderRightScript.otherCollider.transform.position.x - coverRightOffset.x, 0.1f);
            myTransform.position = new Vector3(xPos, myTransform.position.y, myTransform.position.z);
            yield return null;
        }
        anim.Play("Cover");
        anim["Cover"].normalizedTime = 1f;
        state = EnemyBipedAIState.CoverHiding;
    }

    /// <summary>
    /// Mirror of EnterRightCover: the target is one unit right of the left trigger's collider, and
    /// the enemy faces left.
    /// </summary>
    private IEnumerator EnterLeftCover()
    {
        charTransform.localEulerAngles = leftRotation;
        shotClock = Time.time;
        hideDurration = UnityEngine.Random.Range(1, 3);
        anim.CrossFade("Cover", 0.2f);
        float xPos = myTransform.position.x;
        while (!Mathf.Approximately(xPos, coverColliderLeftScript.otherCollider.transform.position.x - coverLeftOffset.x))
        {
            xPos = Mathf.MoveTowards(myTransform.position.x, coverColliderLeftScript.otherCollider.transform.position.x - coverLeftOffset.x, 0.1f);
            myTransform.position = new Vector3(xPos, myTransform.position.y, myTransform.position.z);
            yield return null;
        }
        anim.Play("Cover");
        anim["Cover"].normalizedTime = 1f;
        state = EnemyBipedAIState.CoverHiding;
    }

    /// <summary>
    /// distanceToPlayer is recomputed here, unlike the vertical version, and a player beyond 11
    /// units keeps the hide going. A stunned player, or the end of hideDurration with no charge
    /// defense active, leads to the decision step.
    /// </summary>
    public void CoverHiding()
    {
        CheckForPlayerStateChange();
        distanceToPlayer = Vector3.Distance(base.transform.position, player.position);
        wasShot = false;
        if (distanceToPlayer > 11f)
        {
            shotClock = Time.time;
        }
        if ((shotClock + hideDurration < Time.time && !chargeDefense) || Samus.state == Samus.State.Stunned)
        {
            DecideWhatToDoOn_CoverFinishedHiding();
        }
        if (Samus.state == Samus.State.CoverVaulting && !chargeDefense)
        {
            shotClock = Time.time;
            distanceToPlayer = Vector3.Distance(base.transform.position, player.position);
        }
        if (chargeDefense && shotClock + 1f < Time.time && Vector3.Distance(transform.position, player.position) < distanceToPlayer - 1f)
        {
            DecideWhatToDoOn_PlayerChargingCover();
            chargeDefense = false;
        }
    }

    /// <summary>
    /// Moves the weapon from the thigh to the hand, resetting its local position, rotation and
    /// scale, and starts the pop-up clip. shotClock and thisShot are reset for a 2-to-5-shot
    /// volley.
    /// </summary>
    private void CoverEnableAiming()
    {
        anim.Play("CoverPopUp");
        shotsThisVolley = UnityEngine.Random.Range(2, 6);
        shotClock = 0f;
        thisShot = 1;
        coverAimAnim.normalizedTime = 0.2f;
        weapon.parent = handSlot;
        weapon.localPosition = zeroVector3;
        weapon.localEulerAngles = zeroVector3;
        weapon.localScale = oneVector3;
        state = EnemyBipedAIState.CoverAiming;
    }

    /// <summary>
    /// Reverses CoverEnableAiming: clears every clip, drops the aim layer, returns the weapon to
    /// the thigh and plays the pop-down clip. The next hide lasts 2 to 4 seconds.
    /// </summary>
    private void CoverDisableAiming()
    {
        anim.Stop();
        coverAimAnim.weight = 0f;
        coverAimAnim.enabled = false;
        weapon.parent = theighSlot;
        weapon.localPosition = zeroVector3;
        weapon.localEulerAngles = zeroVector3;
        weapon.localScale = oneVector3;
        anim.Play("CoverPopDown");
        state = EnemyBipedAIState.CoverHiding;
        hideDurration = UnityEngine.Random.Range(2, 5);
    }

    /// <summary>
    /// Same timing as CoverVerticalAiming, using the CoverPopUp and CoverAim clips. The aim angle
    /// comes from CoverAimAtPlayer, which measures from the head and cannot aim upward.
    /// </summary>
    public void CoverAiming()
    {
        if (anim.IsPlaying("CoverPopUp"))
        {
            if (anim["CoverPopUp"].normalizedTime > 0.7f)
            {
                coverAimAnim.weight = Mathf.Lerp(0f, 1f, (anim["CoverPopUp"].normalizedTime - 0.7f) / 0.3f);
            }
            shotClock = Time.time;
        }
        else
        {
            coverAimAnim.enabled = true;
            coverAimAnim.weight = 1f;
            CoverAimAtPlayer();
            if (thisShot == 1)
            {
                if (timeBeforeFirstShot + shotClock < Time.time)
                {
                    FireWeapon();
                    thisShot += 1;
                    shotClock = Time.time;
                }
            }
            else if (thisShot <= shotsThisVolley && (shotClock + timeBetweenShots < Time.time) && !hitPlayer && !wasShot)
            {
                FireWeapon();
                thisShot += 1;
                shotClock = Time.time;
            }
            if ((thisShot >= shotsThisVolley && (shotClock + holdDurrationAfterShotsInCover < Time.time)) || (wasShot && timeAtShot + 0.5f < Time.time))
            {
                wasShot = false;
                shotClock = Time.time;
                CoverDisableAiming();
            }
        }
    }
    /// <summary>
    /// While the vault clip plays, vaulting is set. After it ends, a rushing enemy jumps 2.2 units
    /// forward and advances with a 4-to-6-shot volley. A plain vault jumps 1.5 units and resumes
    /// the crouch run. Later frames enter cover when a trigger touches it.
    /// </summary>
    public void CoverVaulting()
    {
        if (anim.IsPlaying("CoverVault"))
        {
            vaulting = true;
        }
        else
        {
            if (rushing)
            {
                if (!facingLeft)
                {
                    // The vault clip does not move the transform, so its travel is added here in
                    // one step in the facing direction.
                    transform.position = new Vector3(transform.position.x + 2.2f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x - 2.2f, transform.position.y, transform.position.z);
                }
                if (debug) Debug.Log("Playing animation walk from cover vaulting");
                anim.CrossFade("Walk");
                shotsThisVolley = UnityEngine.Random.Range(4, 7);
                state = EnemyBipedAIState.Advancing;
                ShouldIAimAtHeadOrChest();
                weaponAimAnim.enabled = true;
                weaponAimAnim.weight = 1f;
                weaponAimAnim.normalizedTime = 0.5f;
                weapon.parent = handSlot;
                weapon.localPosition = zeroVector3;
                weapon.localEulerAngles = zeroVector3;
                weapon.localScale = oneVector3;
            }
            else if (vaulting)
            {
                vaulting = false;
                anim.Play("Run");
                anim.CrossFade("CrouchWalkFast", 0.01f);
                if (!facingLeft)
                {
                    transform.position = new Vector3(transform.position.x + 1.5f, transform.position.y, transform.position.z);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x - 1.5f, transform.position.y, transform.position.z);
                }
                TurnToFaceCover();
                if (facingLeft)
                {
                    currentSpeed = -5f;
                }
                else
                {
                    currentSpeed = 5f;
                }
            }
            else if (!anim.IsPlaying("Cover"))
            {
                if (facingLeft && coverColliderLeftScript.isColliding)
                {
                    StartCoroutine(EnterLeftCover());
                }
                if (!facingLeft && coverColliderRightScript.isColliding)
                {
                    StartCoroutine(EnterRightCover());
                }
            }
        }
    }

    /// <summary>
    /// Returns the index of the largest value. Ties keep the lower index, and an array whose
    /// entries are all 0 or less returns 0. Example: {0, 12, 40, 40, 5} returns 2.
    /// </summary>
    public int ReturnPossibility(float[] pos)
    {
        float highestPos = 0f;
        int returnVal = 0;
        for (int i = 0; i < pos.Length; i++)
        {
            if (pos[i] > highestPos)
            {
                returnVal = i;
                highestPos = pos[i];
            }
        }
        return returnVal;
    }

    /// <summary>
    /// Runs after a volley or a failed search. fire stays 0, so index 0 wins only when no cover was
    /// found or every roll was 0. Note the index order differs from PlayerSpotted: here 1 and 2 are
    /// base cover, 3 and 4 vertical cover.
    /// </summary>
    private void DecideWhatToDoOn_AfterShotVolly()
    {
        float fire = 0f;
        float charge = 0f;
        float retreat = 0f;
        float chargeVertical = 0f;
        float retreatVertical = 0f;
        if (SearchForCoverBetweenMeAndPlayer())
        {
            charge = UnityEngine.Random.Range(0, 60);
        }
        if (SearchForBackCover())
        {
            retreat = UnityEngine.Random.Range(0, 60);
        }
        if (SearchForVerticalCoverBetweenMeAndPlayer())
        {
            chargeVertical = UnityEngine.Random.Range(0, 60);
        }
        if (SearchForBackVerticalCover())
        {
            retreatVertical = UnityEngine.Random.Range(0, 60);
        }
        // The 101 beats every 0..59 roll, so this enemy always takes the rear base-cover branch
        // after a volley.
        if (camoTutorialEnemy)
        {
            retreat = 101f;
        }
        int possibilityChoice = ReturnPossibility(new float[5] { fire, charge, retreat, chargeVertical, retreatVertical });
        if (!canCloak)
        {
            if (possibilityChoice == 0)
            {
                TurnToFacePlayer();
                // Coming from LookingForLostTarget, index 0 restarts an attack; from any other
                // state it starts the search for the lost player first. So with no cover, the
                // enemy shoots, looks around, then shoots again.
                if (state == EnemyBipedAIState.LookingForLostTarget)
                {
                    thisShot = 1;
                    shotClock = 0f;
                    // This writes the shared first-shot delay, so the attack that follows waits
                    // timeBeforeFirstShot + timeBetweenShots = 2.3 seconds before its first shot.
                    timeBeforeFirstShot = 2f;
                    shotsThisVolley = UnityEngine.Random.Range(2, 6);
                    anim.CrossFade("Idle");
                    state = EnemyBipedAIState.Attacking;
                }
                else
                {
                    wasShot = false;
                    cantFindPlayer = true;
                    shotClock = Time.time;
                    anim.CrossFade("LookForLostTarget");
                    state = EnemyBipedAIState.LookingForLostTarget;
                }
            }
            else if (possibilityChoice == 1)
            {
                anim.CrossFade("CrouchWalkFast");
                SetControllerSizeCrouching();
                ReserveCoverSpot();
                footstep = 1;
                state = EnemyBipedAIState.RunningForCover;
            }
            else if (possibilityChoice == 2)
            {
                anim.CrossFade("CrouchWalkFast");
                cover = backCover;
                ReserveCoverSpot();
                footstep = 1;
                state = EnemyBipedAIState.RunningForCover;
            }
            else if (possibilityChoice == 3)
            {
                anim.CrossFade("Run");
                cover = vertCover;
                ReserveCoverSpot();
                footstep = 1;
                state = EnemyBipedAIState.RunningForVerticalCover;
            }
            else if (possibilityChoice == 4)
            {
                anim.CrossFade("Run");
                vertCover = backVertCover;
                cover = vertCover;
                ReserveCoverSpot();
                footstep = 1;
                state = EnemyBipedAIState.RunningForVerticalCover;
            }
        }
        else
        {
            shotClock = Time.time;
            hitPlayer = false;
            Hide();
        }
    }

    private void DecideWhatToDoOn_AfterAdvancingVolly()
    {
        DecideWhatToDoOn_AfterShotVolly();
    }

    /// <summary>
    /// Brings the enemy back into play after hiding: controller and hit colliders are re-enabled,
    /// clips stopped, and the aim set to its middle. shotClock is set 0.4 seconds back, which, with
    /// the default delays, allows the first shot as soon as the aim weight reaches 1.
    /// </summary>
    private void DecideWhatToDoOn_ExitHiding()
    {
        unhiding = false;
        controller.enabled = true;
        hitColliderBody.enabled = true;
        hitColliderHead.enabled = true;
        ShouldIAimAtHeadOrChest();
        anim.Stop();
        weaponAimAnim.normalizedTime = 0.5f;
        weaponAimAnim.enabled = true;
        shotsThisVolley = UnityEngine.Random.Range(2, 6);
        shotClock = Time.time - 0.4f;
        thisShot = 1;
        state = EnemyBipedAIState.Attacking;
    }

    private void DecideWhatToDoOn_PlayerChargingCover()
    {
        //Player is charging my cover
        ShouldIAimAtHeadOrChest();
        Debug.Log("I am being charged");
    }

    private void DecideWhatToDoOn_PlayerChargingVerticalCover()
    {
        //Player is charging my cover
        Debug.Log("I am being charged in vertical cover.");
    }

    /// <summary>
    /// Weights depend on the player's state. The third entry leads to a vault over the cover and an
    /// advance, so !willRush zeroes it, as does a facing side already claimed. changeCovers is
    /// forced to 0. Example: fire 45, charge 12, third 50 vaults; if that side is taken, fire wins.
    /// </summary>
    private void DecideWhatToDoOn_CoverFinishedHiding()
    {
        ShouldIAimAtHeadOrChest();
        float fire;
        float charge;
        float retreat;
        float changeCovers;
        if (Samus.state == Samus.State.CoverHiding)
        {
            fire = UnityEngine.Random.Range(0, 70);
            charge = UnityEngine.Random.Range(0, 50);
            retreat = UnityEngine.Random.Range(0, 60);
            changeCovers = UnityEngine.Random.Range(0, 70);
        }
        else if (Samus.state == Samus.State.Hiding)
        {
            fire = UnityEngine.Random.Range(0, 70);            
            charge = UnityEngine.Random.Range(0, 60);
            retreat = 0;
            changeCovers = UnityEngine.Random.Range(30, 100); 
        }
        else
        {
            fire = UnityEngine.Random.Range(40, 100);
            charge = 0;
            retreat = 0;
            changeCovers = UnityEngine.Random.Range(0, 60);
        }
        if (playerScript.energy < 0.3 && Samus.state == Samus.State.CoverHiding)
        {
            fire = UnityEngine.Random.Range(0, 60);
            charge = UnityEngine.Random.Range(0, 50);
            retreat = UnityEngine.Random.Range(0, 70);
            changeCovers = UnityEngine.Random.Range(0, 70);
        }
        changeCovers = 0;
        if (!willRush)
        {
            retreat = 0;
        }
        if (debug)
        {
            Debug.Log("and the probabilities are: ");
            Debug.Log(fire);
            Debug.Log(charge);
            Debug.Log(retreat);
            Debug.Log(changeCovers);
        }
        CoverSlotHolder testCoverSlot = cover.GetComponent<CoverSlotHolder>();
        if ((facingLeft && !testCoverSlot.leftSideFree) || (!facingLeft && !testCoverSlot.rightSideFree))
        {
            retreat = 0;
        }
        float[] myArray = new float[4] { fire, charge, retreat, changeCovers };
        int possibilityChoice = 0;
        float highestPossibility = 0f;
        for (int i = 0; i < myArray.Length; i++)
        {
            if (myArray[i] > highestPossibility)
            {
                possibilityChoice = i;
                highestPossibility = myArray[i];
            }
        }
        if (debug) Debug.Log("coming out of hiding, and have decided on possibility " + possibilityChoice);
        if (possibilityChoice == 0)
        {
            CoverEnableAiming();
        }
        else if (possibilityChoice == 1)
        {
            // Choosing to stay re-rolls the hide length but leaves shotClock alone, so the next
            // check compares the new 2-to-4-second value against time already spent hidden.
            Debug.Log("Staying put");
            hideDurration = UnityEngine.Random.Range(2, 5);
        }
        else if (possibilityChoice == 2)
        {
            anim.CrossFade("CoverVault");
            rushing = true;
            testCoverSlot.ReleaseMyClaim(this);
            state = EnemyBipedAIState.CoverVaulting;
        }
        else if (possibilityChoice == 3)
        {
            Hide();
        }
    }

    /// <summary>
    /// Only fire and charge are compared. A stunned player forces fire to 101, so the enemy always
    /// pops up. Otherwise, for example, fire 30 and charge 55 keep it down for another 0.5 to 3
    /// seconds.
    /// </summary>
    private void DecideWhatToDoOn_VerticalCoverFinishedHiding()
    {
        ShouldIAimAtHeadOrChest();
        float fire;
        float charge;
        float retreat;
        float changeCovers;
        if (Samus.state == Samus.State.CoverHiding)
        {
            fire = UnityEngine.Random.Range(0, 70);
            charge = UnityEngine.Random.Range(0, 50);
            retreat = UnityEngine.Random.Range(0, 60);
            changeCovers = UnityEngine.Random.Range(0, 70);
        }
        else if (Samus.state == Samus.State.Hiding)
        {
            fire = UnityEngine.Random.Range(0, 70);            
            charge = UnityEngine.Random.Range(0, 60);
            retreat = 0;
            changeCovers = UnityEngine.Random.Range(30, 100); 
        }
        else
        {
            fire = UnityEngine.Random.Range(40, 100);
            charge = 0;
            retreat = 0;
            changeCovers = UnityEngine.Random.Range(0, 60);
        }
        if (playerScript.energy < 0.3 && Samus.state == Samus.State.CoverHiding)
        {
            fire = UnityEngine.Random.Range(0, 60);
            charge = UnityEngine.Random.Range(0, 50);
            retreat = UnityEngine.Random.Range(0, 70);
            changeCovers = UnityEngine.Random.Range(0, 70);
        }
        changeCovers = 0;
        if (!willRush)
        {
            retreat = 0;
        }
        if (debug)
        {
            Debug.Log("and the probabilities are: ");
            Debug.Log(fire);
            Debug.Log(charge);
            Debug.Log(retreat);
            Debug.Log(changeCovers);
        }
        if (Samus.state == Samus.State.Stunned)
        {
            fire = 101f;
        }
        CoverSlotHolder testCoverSlot = cover.GetComponent<CoverSlotHolder>();
        retreat = 0;
        float[] myArray = new float[2] { fire, charge};
        int possibilityChoice = 0;
        float highestPossibility = 0f;
        for (int i = 0; i < myArray.Length; i++)
        {
            if (myArray[i] > highestPossibility)
            {
                possibilityChoice = i;
                highestPossibility = myArray[i];
            }
        }
        if (debug) Debug.Log("coming out of hiding, and have decided on possibility " + possibilityChoice);
        if (possibilityChoice == 0)
        {
            CoverVerticalEnableAiming();
        }
        else if (possibilityChoice == 1)
        {
            hideDurration = UnityEngine.Random.Range(0.5f, 3f);
        }
        else if (possibilityChoice == 2)
        {
            anim.CrossFade("CoverVault");
            rushing = true;
            testCoverSlot.ReleaseMyClaim(this);
            state = EnemyBipedAIState.CoverVaulting;
        }
        else if (possibilityChoice == 3)
        {
            Hide();
        }
    }

    /// <summary>
    /// Does nothing unless the renderer is on screen. It jitters the aim point by up to about 0.2
    /// units, raycasts 500 units from the barrel, sends BlasterHit with damage and hit x,y to
    /// whatever it hits, spawns an impact effect, and parents a muzzle flash to the flash point.
    /// </summary>
    public void FireWeapon()
    {
        if (checkVisibilityRenderer.isVisible)
        {
            AudioWrapper.PostEvent("ArmyRobot_FireGun", this.gameObject);
            StartCoroutine(BarrelFlash());
            Vector3 targetVector;
            if (aimAtHead)
            {
                targetVector = playerHead.position + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.15f), UnityEngine.Random.Range(-0.15f, 0.15f));
            }
            else
            {
                targetVector = player.position + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.15f), UnityEngine.Random.Range(-0.2f, 0.2f));
            }
            Vector3 gunDirection = gunBarrel.position - targetVector;
            Debug.DrawRay(gunBarrel.position, -gunDirection, Color.red);
            // gunDirection points from the target back to the barrel, so the ray uses its
            // negation. Layer 8 also triggers HitPlayer before the BlasterHit message, which is
            // sent to any hit collider whether or not it has a receiver.
            if (Physics.Raycast(gunBarrel.position, -gunDirection, out hit, 500f, -71685))
            {
                if (hit.collider.gameObject.layer == 8)
                {
                    HitPlayer();
                }
                float[] data = new float[3];
                data[0] = weaponDamage;
                data[1] = hit.point.x;
                data[2] = hit.point.y;
                hit.collider.SendMessage("BlasterHit", data, SendMessageOptions.DontRequireReceiver);
                // Sparks show on the player once their energy is 0 or less, a shield effect while
                // they have energy, and rock for any other surface.
                if (hit.collider.gameObject.tag == "Player" && Samus.instance.energy <= 0f)
                {
                    Instantiate(gunImpactEffect_Sparks, hit.point, Quaternion.FromToRotation(Vector3.left, gunDirection));
                }
                else if (hit.collider.gameObject.tag == "Player" && Samus.instance.energy > 0f)
                {
                    Instantiate(gunImpactEffect_Shield, hit.point, Quaternion.FromToRotation(Vector3.left, gunDirection));
                }
                else
                {
                    Instantiate(gunImpactEffect_Rock, hit.point, Quaternion.FromToRotation(Vector3.left, gunDirection));
                }
            }
            spawnedMuzzleFlash = Instantiate(muzzleFlash, flashPoint.position, Quaternion.identity) as GameObject;
            spawnedMuzzleFlash.transform.parent = flashPoint;
            if (state == EnemyBipedAIState.CoverAiming)
            {
                if (!facingLeft)
                {
                    // Flash rotation follows the aim clip, converted from degrees to radians by
                    // 0.017453292. In cover, time t gives −60t degrees facing right and 60t+190
                    // facing left.
                    spawnedMuzzleFlash.GetComponent<ParticleSystem>().startRotation = anim["CoverAim"].normalizedTime * -60f * 0.017453292f;
                }
                else
                {
                    spawnedMuzzleFlash.transform.particleSystem.startRotation = (anim["CoverAim"].normalizedTime * 60f + 190f) * 0.017453292f;
                }
            }
            else
            {
                if (this.GetType() != typeof(EnemyDomesticDroid))
                {
                    if (!facingLeft)
                    {
                        // Standing aim maps time 0..1 to −60..60 degrees, so time 0.75 gives 30
                        // degrees. Facing left mirrors it and adds 190, giving 160 degrees.
                        spawnedMuzzleFlash.GetComponent<ParticleSystem>().startRotation = (weaponAimAnim.normalizedTime * 2f - 1f) * 60f * 0.017453292f;
                    }
                    else
                    {
                        spawnedMuzzleFlash.transform.particleSystem.startRotation = ((weaponAimAnim.normalizedTime * 2f - 1f) * -60f + 190f) * 0.017453292f;
                    }
                }
                else
                {
                    if (facingLeft)
                    {
                        spawnedMuzzleFlash.GetComponent<ParticleSystem>().startRotation = ((anim["CrawlOnCelingAim"].normalizedTime * 2f - 1f) * 60f + 90f) * 0.017453292f;
                    }
                    else
                    {
                        spawnedMuzzleFlash.transform.particleSystem.startRotation = (anim["CrawlOnCelingAim"].normalizedTime * 2f - 1f) * 60f * 0.017453292f;
                    }
                }
            }
            anim.Play("WeaponShoot");
        }
    }

    private void HitPlayer()
    {
    }

    private IEnumerator BarrelFlash()
    {
        barrelLight.enabled = true;
        barrelLightEnv.enabled = true;
        yield return new WaitForSeconds(0.1f);
        barrelLight.enabled = false;
        barrelLightEnv.enabled = false;
    }

    /// <summary>
    /// Once neither takedown clip is still playing, the enemy unparents its animated body, becomes
    /// Dead and tears down its components.
    /// </summary>
    private void TakenDown()
    {
        if (!anim.IsPlaying("TakenDownBack") && !anim.IsPlaying("TakenDownBehind"))
        {
            anim.transform.parent = null;
            state = EnemyBipedAIState.Dead;
            StartCoroutine(DestroyAllMyBits());
        }
    }

    /// <summary>
    /// Ignored while Invulnerable or off screen. Front or back is decided by whether the player's x
    /// lies on the side the enemy faces. The sighting test reads Idle || (Patrolling &amp;&amp;
    /// energy &gt; 0), so an idle enemy reacts even at zero energy. Unlike BlasterHitBody, this
    /// does not alert friends.
    /// </summary>
    public virtual void BlasterHitHead(float[] data)
    {
        if (state != EnemyBipedAIState.Invulnerable && checkVisibilityRenderer.isVisible)
        {
            wasShot = true;
            timeAtShot = Time.time;
            if (state == EnemyBipedAIState.CoverAiming || state == EnemyBipedAIState.CoverHiding)
            {
                AudioWrapper.PostEvent("ArmyRobot_HitInHead", this.gameObject);
            }
            else
            {
                if (AudioWrapper.notUsingWwise)
                {
                    PlayGunHitSound();
                }
            }
            headShot = true;
            // data[0] is the damage. TakeDamage doubles it because headShot was just set.
            damageTaken = data[0];
            if ((Samus.instance.myTransform.position.x > base.transform.position.x && !facingLeft) || (Samus.instance.myTransform.position.x < base.transform.position.x && facingLeft))
            {
                ShotInTheFront();
            }
            else
            {
                ShotInTheBack();
            }
            if (state == EnemyBipedAIState.Idle || state == EnemyBipedAIState.Patrolling && energy > 0f)
            {
                PlayerSpotted();
            }
        }
    }

    /// <summary>
    /// Same flow as BlasterHitHead but for the body: it always posts the body-hit sound, clears
    /// headShot so damage is not doubled, and also alerts friends on a sighting.
    /// </summary>
    public virtual void BlasterHitBody(float[] data)
    {
        if (state != EnemyBipedAIState.Invulnerable && checkVisibilityRenderer.isVisible)
        {
            wasShot = true;
            timeAtShot = Time.time;
            AudioWrapper.PostEvent("ArmyRobot_HitInBody", this.gameObject);
            if (AudioWrapper.notUsingWwise)
            {
                PlayGunHitSound();
            }
            headShot = false;
            damageTaken = data[0];
            if ((Samus.instance.myTransform.position.x > base.transform.position.x && !facingLeft) || (Samus.instance.myTransform.position.x < base.transform.position.x && facingLeft))
            {
                ShotInTheFront();
            }
            else
            {
                ShotInTheBack();
            }
            if (state == EnemyBipedAIState.Idle || state == EnemyBipedAIState.Patrolling && energy > 0f)
            {
                PlayerSpotted();
                TellFrindsPlayerWasSpotted();
            }
        }
    }

    public void PlayGunHitSound()
    {
    }

    /// <summary>
    /// A lethal front hit counts a kill and chooses a death clip by cover state and headshot;
    /// outside cover the front deaths fall backward. A non-lethal hit plays a flinch unless the
    /// enemy is hiding in vertical cover.
    /// </summary>
    public virtual void ShotInTheFront()
    {
        TakeDamage();
        if (energy <= 0f)
        {
            Samus.instance.killCounter++;
            Samus.instance.killTimer = Time.time;
            PlayDeathSound(true);
            if (state == EnemyBipedAIState.CoverAiming || state == EnemyBipedAIState.CoverHiding)
            {
                if (!headShot)
                {
                    // PlayMode.StopAll stops aiming, hiding and flinch layers as well, so only the
                    // death clip drives the body.
                    anim.Play("CoverDie", PlayMode.StopAll);
                }
                else
                {
                    spawnedDamageParticle = Instantiate(headExplodeParticle, myHead.position, Quaternion.identity) as GameObject;
                    anim.Play("CoverDieHeadShot", PlayMode.StopAll);
                }
            }
            else
            {
                if (!headShot)
                {
                    anim.Play("DieFallBackward", PlayMode.StopAll);
                }
                else
                {
                    spawnedDamageParticle = Instantiate(headExplodeParticle, myHead.position, Quaternion.identity) as GameObject;
                    anim.Play("DieHeadShotFallBackward", PlayMode.StopAll);
                }
            }
            anim.transform.parent = null;
            state = EnemyBipedAIState.Dead;
            StartCoroutine(DestroyAllMyBits());
        }
        else
        {
            if (state != EnemyBipedAIState.CoverVerticalHiding)
            {
                if (!headShot)
                {
                    PlayShotChestBackAnim();
                }
                else
                {
                    PlayShotHeadBackAnim();
                }
            }
        }
    }

    /// <summary>
    /// Mirror of ShotInTheFront for hits from behind: outside cover the deaths fall forward, and
    /// PlayDeathSound gets false to choose the backward sound events.
    /// </summary>
    public virtual void ShotInTheBack()
    {
        TakeDamage();
        if (energy <= 0f)
        {
            Samus.instance.killCounter++;
            Samus.instance.killTimer = Time.time;
            PlayDeathSound(false);
            if (state == EnemyBipedAIState.CoverAiming || state == EnemyBipedAIState.CoverHiding)
            {
                if (!headShot)
                {
                    anim.Play("CoverDie", PlayMode.StopAll);
                }
                else
                {
                    spawnedDamageParticle = Instantiate(headExplodeParticle, myHead.position, Quaternion.identity) as GameObject;
                    anim.Play("CoverDieHeadShot", PlayMode.StopAll);
                }
            }
            else
            {
                if (!headShot)
                {
                    anim.Play("DieFallForward", PlayMode.StopAll);
                }
                else
                {
                    spawnedDamageParticle = Instantiate(headExplodeParticle, myHead.position, Quaternion.identity) as GameObject;
                    anim.Play("DieHeadShotFallForward", PlayMode.StopAll);
                }
            }
            anim.transform.parent = null;
            state = EnemyBipedAIState.Dead;
            StartCoroutine(DestroyAllMyBits());
        }
        else
        {
            if (state != EnemyBipedAIState.CoverVerticalHiding)
            {
                if (!headShot)
                {
                    PlayShotChestBackAnim();
                }
                else
                {
                    PlayShotHeadBackAnim();
                }
            }
        }
    }

    /// <summary>
    /// A headshot costs twice the damage: with energy 1 and damage 0.3, a headshot leaves 0.4 and a
    /// body shot 0.7. The result is clamped at 0, which the death checks test with &lt;= 0.
    /// </summary>
    public virtual void TakeDamage()
    {
        if (headShot)
        {
            energy -= damageTaken * 2f;
        }
        else
        {
            energy -= damageTaken;
        }
        if (energy < 0f)
        {
            energy = 0f;
        }
    }

    /// <summary>
    /// Releases the claimed cover side, removes the cyber line and notifies its computer, and calls
    /// DeathDelegate once before clearing it. After 0.1 seconds it returns the camera and shows the
    /// vault tip on the first kill in Scene or Level1, then destroys the controller, colliders and
    /// this component; the GameObject itself stays.
    /// </summary>
    public IEnumerator DestroyAllMyBits()
    {
        if (aggro || wontForgetPlayer)
        {
            AudioWrapper.AngryEnemyDied();
        }
        if (cover)
        {
            cover.GetComponent<CoverSlotHolder>().ReleaseMyClaim(this);
        }
        if (myCyberLine)
        {
            Destroy(myCyberLine);
            myCyberComputer.SendMessage("CyberBotKilled");
        }
        if (DeathDelegate != null)
        {
            DeathDelegate();
            DeathDelegate = null;
        }
        if (this.GetType() == typeof(SecurityDroid_Glitching))
        {
            SendMessage("SecurityDroidGlitchingDeath");
        }
        yield return new WaitForSeconds(0.1f);
        if (amControllingCamera)
        {
            PlayerCameraController.instance.DisableCombatCamera();
        }
        // killCount is checked before it is incremented, so the tip and zoom appear only on the
        // first kill ever recorded in UserData.
        if (UserData.killCount == 0)
        {
            if (Application.loadedLevelName == "Scene" || Application.loadedLevelName == "Level1")
            {
                TutorialMessages.DisplayMessage(Strings.PressToVault, null, false);
                PlayerCameraController.instance.ZoomOutAfterDelay(2f);
            }
        }
        UserData.killCount++;
        Destroy(controller);
        Destroy(hitColliderBody);
        Destroy(hitColliderHead);
        // Without Wwise, the component is not destroyed until the legacy AudioSource finishes
        // playing, checked once per frame.
        if (AudioWrapper.notUsingWwise)
        {
            while (audio.isPlaying)
            {
                yield return null;
            }
        }
        Destroy(this);
    }

    /// <summary>
    /// In base cover one death sound is used; otherwise the front flag and headShot pick one of
    /// four events.
    /// </summary>
    public void PlayDeathSound(bool front)
    {
        if (state == EnemyBipedAIState.CoverAiming || state == EnemyBipedAIState.CoverHiding)
        {
            AudioWrapper.PostEvent("ArmyRobot_DeathInCover", this.gameObject);
        }
        else
        {
            if (front)
            {
                if (headShot)
                {
                    AudioWrapper.PostEvent("ArmyRobot_DeathSoundHeadShot", this.gameObject);
                }
                else
                {
                    AudioWrapper.PostEvent("ArmyRobot_DeathSound", this.gameObject);
                }
            }
            else
            {
                if (headShot)
                {
                    AudioWrapper.PostEvent("ArmyRobot_DeathSoundHeadShotBackwards", this.gameObject);
                }
                else
                {
                    AudioWrapper.PostEvent("ArmyRobot_DeathSoundBackwards", this.gameObject);
                }
            }
        }
    }

    public void PlayShotChestFrontAnim()
    {
        // Random.Range with ints gives 0..9, so values 5..9 choose HitBody1 and 0..4 HitBody2, an
        // even split.
        float choseAnim = UnityEngine.Random.Range(0, 10);
        if (choseAnim >= 5f)
        {
            anim.Play("HitBody1");
        }
        else
        {
            anim.Play("HitBody2");
        }
    }

    public void PlayShotChestBackAnim()
    {
        // Uses the same clips and 50/50 split as PlayShotChestFrontAnim; ShotInTheFront and
        // ShotInTheBack both call this one.
        float choseAnim = UnityEngine.Random.Range(0, 10);
        if (choseAnim >= 5f)
        {
            anim.Play("HitBody1");
        }
        else
        {
            anim.Play("HitBody2");
        }
    }

    public void PlayShotHeadFrontAnim()
    {
        // 0..9 from the int range: 5..9 chooses HitHead1, 0..4 HitHead2.
        float choseAnim = UnityEngine.Random.Range(0, 10);
        if (choseAnim >= 5f)
        {
            anim.Play("HitHead1");
        }
        else
        {
            anim.Play("HitHead2");
        }
    }

    public void PlayShotHeadBackAnim()
    {
        // Uses the same clips and split as PlayShotHeadFrontAnim; this is the one the hit handlers
        // call.
        float choseAnim = UnityEngine.Random.Range(0, 10);
        if (choseAnim >= 5f)
        {
            anim.Play("HitHead1");
        }
        else
        {
            anim.Play("HitHead2");
        }
    }

    /// <summary>
    /// Draws the text bar built in Update at the rect computed there, unless the player is dead,
    /// the enemy is Dead, Init, Invulnerable or NIS, or hideGUI is set.
    /// </summary>
    public virtual void OnGUI()
    {
        if (Samus.state != Samus.State.Dead)
        {
            GUI.skin = GlobalGUI.hudSkin;
            if (state != EnemyBipedAIState.Dead && state != EnemyBipedAIState.Init && state != EnemyBipedAIState.Invulnerable && state != EnemyBipedAIState.NIS && !hideGUI)
            {
                GUI.Label(healthBarBGRect, healthString, "16CenteredRed");
            }
        }
    }

    /// <summary>
    /// Rebuilt every Update as a pipe, six dash-or-space slots and a closing pipe, read by OnGUI.
    /// </summary>
    public string healthString;

}
