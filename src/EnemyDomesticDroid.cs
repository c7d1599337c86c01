/*
 * Runs a droid boss enemy on top of EnemyBipedAI. Each frame, Update first advances the scripted
 * drop-in phases (stalkFalling, stalkFallPouncing, stalkHiding) and then dispatches on state to
 * one method per state. The fight cycles through pounces, a skin-changing phase and cloaked
 * stalking. At each exit point a DecideWhatToDoOn_ method rolls random weights, passes them to
 * ReturnPossibility, and starts the chosen animation and state. Coroutines drive the longer
 * transitions; they set state to NIS so Update's switch matches no case while they move the droid.
 * Shots reach TakeDamage through BlasterHitHead/Body, scaled by vulnerability, and running out of
 * health starts either the scripted ending or an escape.
 */
using UnityEngine;
using System.Collections;

public class EnemyDomesticDroid : EnemyBipedAI
{
	/// <summary>
	/// Static, so one value is shared by every instance. It becomes false when a droid already in
	/// the Dead state is shot again, and Init_StalkFall_NIS_KillRoomBoss sets it back to true.
	/// </summary>
	public static bool leftAlive = true;
	
	public bool canDie;
	public GameObject hitSparks;
	public Transform escapeTarget;
	public bool useEscapeTargetExplicitly;
	public bool canCrawlOnCeling;
	public bool canEscape;
	public bool stalkFalling;
	public bool stalkHiding;
	/// <summary>
	/// Read only in Update's stalkHiding branch, to wait until that animation has finished playing.
	/// </summary>
	private string animString = "StalkFallLandL";
	
	private Material myMat;
	public Texture2D skin1;
	public Texture2D skin2;
	/// <summary>
	/// Rebuilt from skin1 and skin2 in DomesticStart and passed to Utilities.RandomizeArray on
	/// every SwitchToChanging. Changing then applies element 0 first and element 1 later.
	/// </summary>
	public Texture2D[] skinArray;
	
	/// <summary>
	/// Multiplier TakeDamage applies to damageTaken. The starting 0.2 holds until the first
	/// Changing phase ends. SwitchToChanging raises it to 1.0, and leaving Changing sets it to 0.4.
	/// Example: a body hit with damageTaken 1 removes 0.4 energy normally and 1.0 while changing.
	/// </summary>
	private float defaultVulnerability = 0.4f;
	private float heightenedVulnerability = 1.0f;
	private float vulnerability = 0.2f;
	
	/// <summary>
	/// When true, landing from a stalk fall plays StalkFallLandToIdle instead of the pounce windup,
	/// and stalkHiding ends without entering Hiding.
	/// </summary>
	private bool switchToNISAfterDrop;
	private bool stalkFallPouncing;
	private float pouceVerticalSpeed;
	private float pounceHitSpeed;
	/// <summary>
	/// Serves two roles. During a pounce it is normalized progress from 0 to 1. While crawling on
	/// the ceiling it holds the Time.time at which the crawl began.
	/// </summary>
	private float jumpTime;
	
	public Delegates.VoidDelegate OnKickDelegate;
	
	//collider stuff
	public DomesticTackleCollider leftTackleCollider;
	public DomesticTackleCollider rightTackleCollider;
	public DomesticTackleCollider pounceCollider;
	
	public float testRotX;
	public float testRotY;
	public float testRotZ;
	
	/// <summary>
	/// Only ShotInTheBack compares energy against this floor; ShotInTheFront uses 0.
	/// </summary>
	public float healthMinimum;
	
	/// <summary>
	/// The y position captured when a pounce starts. Pouncing writes it back when the jump ends, so
	/// the droid lands at the height it left from.
	/// </summary>
	private float jumpHeight;
	/// <summary>
	/// Serves two roles. In Changing it counts seconds since SwitchToChanging. In Stalking it holds
	/// the Time.time stamp set by SwitchToStalkFinal.
	/// </summary>
	private float changeTimer;
	private float timeToStalkFor;
	/// <summary>
	/// Lets Changing apply each of the two skins once, instead of every frame.
	/// </summary>
	private int changeStage;
	private Vector3 targetPosition;
	
	/// <summary>
	/// Each increment lowers the upper bound of several decision weights by 10, making repeated
	/// attacks less likely. For example, after 3 in a row the attack weight in ExitChanging is
	/// drawn from Random.Range(10, 70). Picking a change resets it to 0.
	/// </summary>
	private int numberOfAttacksInARow;
	
	public bool escapeAfterFirstPounce;
	
	/// <summary>
	/// Set by the dialogue callbacks and polled by EndNISEvent, which waits on each before
	/// continuing the ending sequence.
	/// </summary>
	private bool firstNISSwitch;
	private bool secondNISSwitch;
	
	/// <summary>
	/// Hides the weapon and sets 2 energy. It makes the droid's CharacterController ignore its own
	/// pounce and tackle colliders and every listed player collider, so its moves are not blocked
	/// by them. It also caches the renderer material that all shader calls below modify.
	/// </summary>
	public override void DomesticStart()
	{
		weapon.gameObject.SetActive(false);
		skinArray = new Texture2D[2]{skin1, skin2};
		energy = 2f;
		aimOffset = -0.15f;
		myMat = checkVisibilityRenderer.material;
		canCloak = true;
		Physics.IgnoreCollision(controller, pounceCollider.collider);
		Physics.IgnoreCollision(controller, leftTackleCollider.collider);
		Physics.IgnoreCollision(controller, rightTackleCollider.collider);
		// This pair is applied again by SetUpColliderIgnoresOnNextFrame whenever the player's
		// controller is re-enabled, through the subscription below.
		Physics.IgnoreCollision(controller, Samus.instance.controller);
		Physics.IgnoreCollision(controller, Samus.instance.wallColliderLeft);
		Physics.IgnoreCollision(controller, Samus.instance.wallColliderRight);
		Physics.IgnoreCollision(controller, Samus.instance.coverColliderLeft);
		Physics.IgnoreCollision(controller, Samus.instance.coverColliderRight);
		Physics.IgnoreCollision(controller, Samus.instance.hitColliderBody);
		Physics.IgnoreCollision(controller, Samus.instance.hitColliderHead);
		Samus.OnControllerEnabled += OnPlayerControllerEnabled;
		// DeathDelegate removes the static-event subscription, so the player class does not keep
		// calling into a dead droid.
		DeathDelegate += RemoveOnPlayerController;
	}
	
	private void RemoveOnPlayerController()
	{
		Samus.OnControllerEnabled -= OnPlayerControllerEnabled;
	}
	
	/// <summary>
	/// Starts a drop from above. State becomes NIS so Update's switch stays idle, and the
	/// stalkFalling branch applies the fall and detects landing. It also clears
	/// switchToNISAfterDrop and any pounce windup left from an earlier cycle.
	/// </summary>
	private void Init_StalkFall()
	{
		SetUpColliderIgnores();
		switchToNISAfterDrop = false;
		initialized = true;
		state = EnemyBipedAIState.NIS;
		stalkFalling = true;
		stalkFallPouncing = false;
		anim.Play("StalkFall");
		// The fall starts from rest; Update's stalkFalling branch lowers this by 1 per second.
		verticalVelocity = 0;
	}
	
	private void Init_StalkFallEscapeAfterOnePounce()
	{
		escapeAfterFirstPounce = true;
		Init_StalkFall();
	}
	
	private void Init_StalkFall_ToNIS()
	{
		Init_StalkFall();
		// Must come after Init_StalkFall, which resets this flag to false.
		switchToNISAfterDrop = true;
	}
	
	private void Init_StalkFall_NIS_KillRoomBoss()
	{
		// The flag is static, so a fight begun again after a load or a new game starts it afresh.
		leftAlive = true;
		Init_StalkFall();
		switchToNISAfterDrop = true;
		canEscape = true;
		canCrawlOnCeling = false;
		useEscapeTargetExplicitly = true;
	}
	
	/// <summary>
	/// Unlike Init_StalkFall, this does not queue the collider ignore or clear switchToNISAfterDrop
	/// or stalkFallPouncing. It starts the fall at -1 vertical velocity and sets hideGUI.
	/// </summary>
	private void Init_StalkFall_KillRoomBoss()
	{
		initialized = true;
		hideGUI = true;
		state = EnemyBipedAIState.NIS;
		stalkFalling = true;
		anim.Play("StalkFall");
		verticalVelocity = -1f;
	}
	
	private void Init_CelingCrawl()
	{
	
	}
	
	private void SetHealthMinimum(float min)
	{
		healthMinimum = min;
	}
	
	IEnumerator PlayDroidSteel()
	{
		// Waits for SteelLifeSupport to finish, switches to Idle, then shifts the transform 2.1
		// units toward -x.
		anim.Play("SteelLifeSupport");
		while(anim.IsPlaying("SteelLifeSupport")){ yield return null; }
		anim.Play("Idle");
		myTransform.position = new Vector3(myTransform.position.x - 2.1f, myTransform.position.y, myTransform.position.z);
	}
	
	public override void Update()
	{
		screenPos = mainCam.WorldToScreenPoint(charTransform.position);
		// GUI rectangles count y from the top of the screen, so screenPos.y is subtracted from
		// Screen.height. The bar width scales 48 pixels by the remaining energy fraction; for
		// example, energy 1 of a starting 2 gives 24 pixels.
		healthBarBGRect = new Rect(screenPos.x - Screen.width*0.01f, Screen.height - screenPos.y + Screen.height*0.02f, 50f, 10f);
		healthBarRect = new Rect(screenPos.x - Screen.width*0.01f + 1f, Screen.height - screenPos.y + Screen.height*0.02f + 1f, 48f * (energy/energyOnStart), 8f);
		
		distanceToPlayer = Vector3.Distance(transform.position, player.position);
		
		// The camera is taken inside 12 units and released only beyond 14. This gap keeps it from
		// toggling every frame when the player stands near one edge.
		if(shouldControlCamera)
		{
			if(!amControllingCamera)
			{
				if(distanceToPlayer < 12f && !cam.locked && !cam.combatCam && !cam.elevatorAction)
				{
					PlayerCameraController.instance.EnableCombatCamera(myTransform);
					amControllingCamera = true;
				}
			}
			else
			{
				if(distanceToPlayer > 14f)
				{
					DisableCombatCamera();
				}
			}
		}
		
		// The three scripted drop phases run before the state switch and can change state within
		// the same frame.
		if(stalkFalling)
		{
			verticalVelocity -= 1f * Time.deltaTime;
			TurnToFacePlayer();
			MoveController();
			if(controller.isGrounded)
			{
				AudioWrapper.PostEvent("DomDroid_LandOnGround", gameObject);
				stalkFalling = false;
				// If a pounce follows the landing, the hit colliders switch on for the windup; the
				// pounce itself turns them off again.
				if(!switchToNISAfterDrop)
				{
					hitColliderBody.enabled = true;
					hitColliderHead.enabled = true;
					stalkFallPouncing = true;
					anim.Play("StalkFallToPounce");
					AudioWrapper.PostEvent("DomDroid_PounceAnticipation", gameObject);
				}
				else
				{
					anim.Play("StalkFallLandToIdle");
				}
			}
		}
		else if(stalkFallPouncing)
		{
			// In the last part of the windup, the droid slides forward at 8 units per second to
			// lead into the pounce.
			if(anim["StalkFallToPounce"].normalizedTime > 0.9166f)
			{
				if(!facingLeft)
				{
					offsetAmount = new Vector3(Time.deltaTime*8f, 0 , 0);
				}
				else
				{
					offsetAmount = new Vector3(-Time.deltaTime*8f, 0 , 0);
				}
				controller.Move(offsetAmount);
			}
			// At the end of the windup, the pounce starts: jumpTime resets, jumpHeight is
			// captured, the character snaps to its facing rotation, and the hit colliders are
			// disabled until the pounce ends.
			if(!anim.IsPlaying("StalkFallToPounce"))
			{
				stalkFallPouncing = false;
				anim.Play("Pounce");
				AudioWrapper.PostEvent("DomDroid_Pounce", gameObject);
				jumpTime = 0;
				jumpHeight = myTransform.position.y;
				if(facingLeft)
				{
					charTransform.localEulerAngles = leftRotation;
				}
				else
				{
					charTransform.localEulerAngles = rightRotation;
				}
				SetUpColliderIgnores();
				hitColliderBody.enabled = false;
				hitColliderHead.enabled = false;
				state = EnemyBipedAIState.Pouncing;
			}
		}
		else if(stalkHiding)
		{
			// Waits for the animString animation to reach its end, then holds WeaponHide or
			// WeaponHideL on its last frame and hands over to the Hiding state.
			if(anim[animString].normalizedTime >= 1f && !switchToNISAfterDrop)
			{
				stalkHiding = false;
				if(facingLeft)
				{
					anim.Play("WeaponHideL");
					anim["WeaponHideL"].normalizedTime = 1f;
				}
				else
				{
					anim.Play("WeaponHide");
					anim["WeaponHide"].normalizedTime = 1f;
				}
				state = EnemyBipedAIState.Hiding;
			}
			if(switchToNISAfterDrop)
			{
				stalkHiding = false;
			}
		}
		// States such as NIS, Dead and Invulnerable have no case here, so coroutines fully control
		// the droid while those states are set.
		switch(state)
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
				
			case EnemyBipedAIState.RunningForCover:
				MoveTowardsCover();
				break;
				
			case EnemyBipedAIState.RunningForVerticalCover:
				MoveTowardsVerticalCover();
				break;
				
			case EnemyBipedAIState.Pouncing:
				Pouncing();
				break;
				
			case EnemyBipedAIState.SplatPounce:
				SplatPounce();
				break;
				
			case EnemyBipedAIState.ChangeToPounce:
				ChangeToPounce();
				break;
				
			case EnemyBipedAIState.PounceGrabbing:
				PounceGrabbing();
				break;
				
			case EnemyBipedAIState.PounceToPounce:
				PounceToPounce();
				break;
				
			case EnemyBipedAIState.PounceToChanging:
				PounceToChanging();
				break;
				
			case EnemyBipedAIState.Changing:
				Changing();
				break;
				
			case EnemyBipedAIState.ChangeAnticipation:
				ChangeAnticipation();
				break;
				
			case EnemyBipedAIState.Stalking:
				Stalking();
				break;
				
			case EnemyBipedAIState.StalkGrabbing:
				StalkGrabbing();
				break;
				
			case EnemyBipedAIState.CrawlingOnCeling:
				CrawlingOnCeling();
				break;
				
			case EnemyBipedAIState.ShootingFromCeling:
				ShootingFromCeling();
				break;
		}
	}

	/// <summary>
	/// The Pounce clip is frozen at speed 0 and scrubbed by jumpTime, so the animation follows
	/// elapsed time. jumpTime gains 3 per second and reaches 1 after about 0.33 s. The horizontal
	/// speed of 6 × 4 = 24 units per second covers roughly 8 units per pounce.
	/// </summary>
	private void Pouncing()
	{
		float moveAmount = 4f;
		if(jumpTime <= 1f)
		{
			anim["Pounce"].speed = 0f;
			anim["Pounce"].normalizedTime = Mathf.Clamp(jumpTime, 0f, 1f);
			if(!facingLeft)
			{
				offsetAmount = new Vector3(6f*Time.deltaTime*moveAmount, 0, 0);
			}
			else
			{
				offsetAmount = new Vector3(-6f*Time.deltaTime*moveAmount, 0, 0);
			}
			controller.Move(offsetAmount);
			
			jumpTime += Time.deltaTime * 3f;
			
			// Contact with the pounce collider turns the jump into a grab. The player is told
			// which side the hit came from, and PounceGrabbing takes over with a starting carry
			// speed of 9.
			if(pounceCollider.isColliding)
			{
				anim.CrossFade("PounceHit");
				AudioWrapper.PostEvent("DomDroid_PounceHit", gameObject);
				AudioWrapper.PostEvent("DomDroid_Impact", gameObject);
				
				changeTimer = 0f;
				changeStage = 0;
				pounceHitSpeed = 9f;
				SetUpColliderIgnores();
				Samus.instance.HitByPounce(facingLeft);
				state = EnemyBipedAIState.PounceGrabbing;
			}
		}
		else
		{
			// Pounce finished. The hit colliders return, y goes back to the launch height, and z
			// is forced to 0 before choosing the next move.
			hitColliderBody.enabled = true;
			hitColliderHead.enabled = true;
			myTransform.position = new Vector3(myTransform.position.x, jumpHeight, 0f);
			DecideWhatToDoOn_ExitPounce();
		}
	}
	
	private void SplatPounce()
	{
		// After the wall-splat animation, the droid turns to the player and pounces again from its
		// current height.
		if(!anim.IsPlaying("SplatToPounce"))
		{
			TurnToFacePlayer();
			hitColliderBody.enabled = false;
			hitColliderHead.enabled = false;
			anim.Play("Pounce");
			AudioWrapper.PostEvent("DomDroid_Pounce", gameObject);
			jumpHeight = myTransform.position.y;
			jumpTime = 0f;
			state = EnemyBipedAIState.Pouncing;
			Debug.Log("Should have switched to pouncing state");
			SetUpColliderIgnores();
		}
	}
	
	/// <summary>
	/// Unity calls this during CharacterController.Move. Only while Pouncing, and only against a
	/// GroundCollider-tagged surface whose normal x is exactly -1 or 1 (a vertical face), does the
	/// pounce turn into a wall splat. Floor contacts do not match.
	/// </summary>
	private void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.gameObject.tag == "GroundCollider" && state == EnemyBipedAIState.Pouncing)
		{
			if(hit.normal.x == -1f || hit.normal.x == 1f)
			{
				anim.Play("SplatToPounce");
				state = EnemyBipedAIState.SplatPounce;
			}
		}
	}
	
	/// <summary>
	/// The carry speed follows PounceHit's progress. Below 0.233 it eases from 9 toward 3 at 3 per
	/// second. Up to 0.6 it rises toward 7 at 10 per second. After that it falls to 0 at 12 per
	/// second. The droid moves forward at that speed while the player is held.
	/// </summary>
	private void PounceGrabbing()
	{
		if(anim["PounceHit"].normalizedTime < 0.233f)
		{
			pounceHitSpeed = Mathf.MoveTowards(pounceHitSpeed, 3f, Time.deltaTime*3f);
		}
		else if(anim["PounceHit"].normalizedTime >= 0.233f && anim["PounceHit"].normalizedTime < 0.6f)
		{
			pounceHitSpeed = Mathf.MoveTowards(pounceHitSpeed, 7f, Time.deltaTime*10f);
		}
		else if(anim["PounceHit"].normalizedTime >= 0.6f)
		{
			pounceHitSpeed = Mathf.MoveTowards(pounceHitSpeed, 0f, Time.deltaTime*12f);
		}
		
		if(!facingLeft)
		{
			offsetAmount = new Vector3(pounceHitSpeed*Time.deltaTime, 0 , 0);
		}
		else
		{
			offsetAmount = new Vector3(-pounceHitSpeed*Time.deltaTime, 0 , 0);
		}
		controller.Move(offsetAmount);
		// When the grab animation ends, the droid either escapes (single-pounce setups) or enters
		// the Changing phase.
		if(!anim.IsPlaying("PounceHit"))
		{
			if(escapeAfterFirstPounce)
			{
				TurnToFacePlayer();
				SwitchToEscape();
			}
			else
			{
				SwitchToChanging();
			}
		}
	}
	
	private void PounceToPounce()
	{
		// Near the end of the clip, the droid moves at 14 units per second: toward +x when facing
		// left and toward -x otherwise, the reverse of the pounce direction.
		if(anim["PounceToPounce"].normalizedTime > 0.9523f)
		{
			if(facingLeft)
			{
				offsetAmount = new Vector3(Time.deltaTime*14f, 0 , 0);
			}
			else
			{
				offsetAmount = new Vector3(-Time.deltaTime*14f, 0 , 0);
			}
			controller.Move(offsetAmount);
		}
		
		if(!anim.IsPlaying("PounceToPounce"))
		{
			if(!escapeAfterFirstPounce)
			{
				hitColliderBody.enabled = false;
				hitColliderHead.enabled = false;
				TurnToFacePlayer();
				anim.Play("Pounce");
				AudioWrapper.PostEvent("DomDroid_Pounce", gameObject);
				jumpHeight = myTransform.position.y;
				jumpTime = 0f;
				state = EnemyBipedAIState.Pouncing;
			}
			else
			{
				TurnToFacePlayer();
				// Passing false for animate skips the anticipation animation and goes straight
				// into the escape flight.
				StartCoroutine(EscapeToTheCeling(false, false));
			}
		}
	}
	
	private void PounceToChanging()
	{
		// Once the landing animation ends, the facing flips and the rotation snaps to match before
		// the change begins.
		if(!anim.IsPlaying("PounceToChange"))
		{
			if(!facingLeft)
			{
				facingLeft = true;
				charTransform.localEulerAngles = leftRotation;
			}
			else
			{
				facingLeft = false;		
				charTransform.localEulerAngles = rightRotation;
			}
			SwitchToChanging();
		}
	}
	
	private void ChangeToPounce()
	{
		if(!anim.IsPlaying("ChangeToPounce"))
		{
			hitColliderBody.enabled = false;
			hitColliderHead.enabled = false;
			anim.Play("Pounce");
			AudioWrapper.PostEvent("DomDroid_Pounce", gameObject);
			jumpHeight = myTransform.position.y;
			jumpTime = 0f;
			state = EnemyBipedAIState.Pouncing;
			Debug.Log("Should have switched to pouncing state");
			SetUpColliderIgnores();
		}
	}
	
	/// <summary>
	/// A cloaked forward walk at 4 units per second. A tackle collider touching on the facing side
	/// grabs the player. Otherwise the stalk ends timeToStalkFor seconds after SwitchToStalkFinal
	/// stamped changeTimer.
	/// </summary>
	private void Stalking()
	{
		if(facingLeft)
		{
			offsetAmount = new Vector3(-Time.deltaTime*4f, verticalVelocity , 0);
		}
		else
		{
			offsetAmount = new Vector3(Time.deltaTime*4f, verticalVelocity , 0);
		}
		controller.Move(offsetAmount);
		if((leftTackleCollider.isColliding && facingLeft) || (rightTackleCollider.isColliding && !facingLeft))
		{
			SetUpColliderIgnores();
			// Contact removes the cloak immediately; the grab runs uncloaked.
			myMat.SetFloat("_CamoAmount", 0f);
			anim.Play("StalkHit");
			AudioWrapper.PostEvent("DomDroid_StalkHit", gameObject);
			changeStage = 0;
			Samus.instance.HitByTackle(facingLeft);
			state = EnemyBipedAIState.StalkGrabbing;
		}
		
		if(changeTimer+timeToStalkFor < Time.time)
		{
			hitColliderBody.enabled = true;
			hitColliderHead.enabled = true;
			myMat.SetFloat("_CamoAmount", 0f);
			TurnToFacePlayer();
			DecideWhatToDoOn_ExitStalk();
		}
	}
	
	/// <summary>
	/// Applies the ignore only while the player's controller is enabled. The actual call is
	/// deferred by one frame through the coroutine.
	/// </summary>
	private void SetUpColliderIgnores()
	{
		if(Samus.instance.controller.enabled)
		{
			StartCoroutine(SetUpColliderIgnoresOnNextFrame());
		}
	}
	
	private void OnPlayerControllerEnabled()
	{
		StartCoroutine(SetUpColliderIgnoresOnNextFrame());
	}
	
	private void OnPlayerControllerDisabled()
	{
		StartCoroutine(SetUpColliderIgnoresOnNextFrame());
	}
	
	private IEnumerator SetUpColliderIgnoresOnNextFrame()
	{
		yield return null;
		// Both checks are repeated after the wait. EscapeToTheCeling and EndNISEvent destroy the
		// droid's controller, and a destroyed Unity object tests false here.
		if(controller && Samus.instance.controller.enabled)
		{
			Physics.IgnoreCollision(controller, Samus.instance.controller);
		}
	}
	
	/// <summary>
	/// Carry speed stays at 4 until StalkHit reaches 0.3, then drops toward 0 at 9 per second,
	/// stopping after about 0.44 s.
	/// </summary>
	private void StalkGrabbing()
	{
		if(anim["StalkHit"].normalizedTime < 0.3f)
		{
			pounceHitSpeed = 4f;
		}
		else if(anim["StalkHit"].normalizedTime >= 0.3f)
		{
			pounceHitSpeed = Mathf.MoveTowards(pounceHitSpeed, 0f, Time.deltaTime*9f);
		}
		
		if(!facingLeft)
		{
			offsetAmount = new Vector3(pounceHitSpeed*Time.deltaTime, 0 , 0);
		}
		else
		{
			offsetAmount = new Vector3(-pounceHitSpeed*Time.deltaTime, 0 , 0);
		}
		controller.Move(offsetAmount);
		if(!anim.IsPlaying("StalkHit"))
		{
			SwitchToChanging();
		}
	}
	
	/// <summary>
	/// changeTimer accumulates frame time. The glow value stays between 0.2 and 1.0, because (1 +
	/// cos)/2 lies in 0..1 and is scaled by 0.8. The blend value follows sin(Time.time) across
	/// -1..1.
	/// </summary>
	private void Changing()
	{
		changeTimer += Time.deltaTime;
		float blendAmount = Mathf.Sin(Time.time);
		float glowAmount = 0.2f + (1f+Mathf.Cos(Time.time*40f+Mathf.Sin(Time.time*20f)))/2f * 0.8f;
		myMat.SetFloat("_GlowAmount", glowAmount);
		myMat.SetFloat("_BlendAmount", blendAmount);
		// The first frame applies skinArray[0]. Once 1.5 s have passed, skinArray[1] is applied;
		// changeStage guards each so it is set only once.
		if(changeTimer < 1.5f)
		{
			if(changeStage == 0)
			{
				changeStage++;
				myMat.SetTexture("_Skin", skinArray[0]);
			}
		}
		else if(changeTimer < 2f)
		{
			if(changeStage == 1)
			{
				changeStage++;
				myMat.SetTexture("_Skin", skinArray[1]);
			}
		}
		// The phase ends after 2 s, or on the frame after a shot lands. SwitchToChanging cleared
		// wasShot, so only shots taken during this phase end it early.
		if(changeTimer > 2f || (wasShot && timeAtShot < Time.time))
		{
			vulnerability = defaultVulnerability;
			myMat.SetFloat("_GlowAmount", 0f);
			myMat.SetFloat("_BlendAmount", 1f);
			wasShot = false;
			DecideWhatToDoOn_ExitChanging();
		}
	}
	
	private void ChangeAnticipation()
	{
		// Waits on the PounceToChange clip, flips facing, then enters the Changing phase.
		if(!anim.IsPlaying("PounceToChange"))
		{
			if(!facingLeft)
			{
				facingLeft = true;
				charTransform.localEulerAngles = leftRotation;
			}
			else
			{
				facingLeft = false;		
				charTransform.localEulerAngles = rightRotation;
			}
			SwitchToChanging();
		}	
	}
	
	private void ShootingFromCeling()
	{
		// The aim clip is scrubbed each frame to track the player. While its weight rises from 0
		// to 1 at 4 per second (0.25 s), the shot clock and counter keep resetting, so the first
		// shot comes timeBetweenShots after the pose is fully blended.
		anim["CrawlOnCelingAim"].normalizedTime = AimAtPlayerFromCeling();
		if(anim["CrawlOnCelingAim"].weight < 1f)
		{
			anim["CrawlOnCelingAim"].weight = Mathf.MoveTowards(anim["CrawlOnCelingAim"].weight, 1f, Time.deltaTime*4f);
			shotClock = Time.time;
			thisShot = 1;
		}
		else
		{
			if(thisShot <= shotsThisVolley && shotClock + timeBetweenShots < Time.time && !hitPlayer)
			{
				FireWeapon();
				thisShot++;
				shotClock = Time.time;
			}
			// The volley ends holdDurrationAfterShots after the last shot, or after the full blend
			// if no shot was fired.
			if(shotClock + holdDurrationAfterShots < Time.time)
			{
				DecideWhatToDoOn_AfterShootingFromCeling();
			}
		}
	}
	
	/// <summary>
	/// Converts the chest-to-head angle into a normalizedTime for the aim clip. atan(dx/dy)/1.4
	/// lies roughly within ±1.12, is shifted by (aim+1)/2 - 0.05, and is clamped to 0..1. For a
	/// player directly below, this gives 0.45 when facing left and the mirrored 0.55 when facing
	/// right.
	/// </summary>
	private float AimAtPlayerFromCeling()
	{
		Vector3 aimDirection = myChest.position - playerHead.position;
		float aim = Mathf.Atan(aimDirection.x / aimDirection.y)/1.4f;
		if(facingLeft)
		{
			return Mathf.Clamp((aim+1)/2-0.05f, 0f, 1f);
		}
		else
		{
			return 1f - Mathf.Clamp((aim+1)/2-0.05f, 0f, 1f);
		}
	}
	
	private void CrawlingOnCeling()
	{
		// The crawl lasts 1 s from the jumpTime stamp, at 3 units per second. Leaving the x range
		// 71.1–89.5 sets jumpTime to 0, which ends the crawl on the next frame.
		if(jumpTime+1f>Time.time)
		{
			if(myTransform.position.x > 89.5f || myTransform.position.x < 71.1f)
			{
				jumpTime = 0f;
			}
			if(!facingLeft)
			{
				base.transform.Translate(new Vector3(3f, 0f, 0f)*Time.deltaTime);
			}
			else
			{
				base.transform.Translate(new Vector3(-3f, 0f, 0f)*Time.deltaTime);
			}
		}
		else
		{
			// Prepares aiming with the clip frozen and at weight 0, so ShootingFromCeling can
			// blend it in. A volley is 3 to 6 shots (the int overload excludes 7), and aimAtHead
			// is chosen when flip is 1, one of three values.
			weapon.gameObject.SetActive(true);
			anim.Play("CrawlOnCelingAim");
			anim["CrawlOnCelingAim"].enabled = true;
			anim["CrawlOnCelingAim"].normalizedTime = AimAtPlayerFromCeling();
			anim["CrawlOnCelingAim"].speed = 0f;
			anim["CrawlOnCelingAim"].weight = 0f;
			shotsThisVolley = Random.Range(3, 7);
			int flip = Random.Range(0, 3);
			aimAtHead = false;
			if(flip == 1)
			{
				aimAtHead = true;
			}
			state = EnemyBipedAIState.ShootingFromCeling;
		}
	}
	
	/// <summary>
	/// Keeps the droid in NIS, with hit colliders off, until the transition clip ends, then starts
	/// the timed stalk walk.
	/// </summary>
	IEnumerator PounceToStalk()
	{
		SetUpStalkingState();
		while(anim.IsPlaying("PounceToStalk"))
		{
			yield return null;
		}
		SwitchToStalkFinal();
	}
	
	IEnumerator StalkAnticipation()
	{
		SetUpStalkingState();
		while(anim.IsPlaying("StalkAnticipation"))
		{
			yield return null;
		}
		SwitchToStalkFinal();
	}
	
	/// <summary>
	/// Runs alongside the anticipation coroutines. After 0.7 s it flickers the camo on and off
	/// every 0.08 s and finishes with it on.
	/// </summary>
	IEnumerator FadeInCamo()
	{
		yield return new WaitForSeconds(0.7f);
		myMat.SetFloat("_CamoAmount", 1f);
		yield return new WaitForSeconds(0.08f);
		myMat.SetFloat("_CamoAmount", 0f);
		yield return new WaitForSeconds(0.08f);
		myMat.SetFloat("_CamoAmount", 1f);
		yield return new WaitForSeconds(0.08f);
		myMat.SetFloat("_CamoAmount", 0f);
		yield return new WaitForSeconds(0.08f);
		myMat.SetFloat("_CamoAmount", 1f);
		yield return new WaitForSeconds(0.08f);
		myMat.SetFloat("_CamoAmount", 0f);
		yield return new WaitForSeconds(0.08f);
		myMat.SetFloat("_CamoAmount", 1f);
		yield return new WaitForSeconds(0.08f);
	}
	
	/// <summary>
	/// Flies the droid off and removes it. The target is 5 units ahead at escapeTarget's height, or
	/// escapeTarget itself when useEscapeTargetExplicitly is set. The controller is destroyed
	/// first, so from here only this coroutine moves the transform.
	/// </summary>
	public IEnumerator EscapeToTheCeling(bool hurt, bool animate)
	{
		myMat.SetFloat("_CamoAmount", 0f);
		myMat.SetFloat("_GlowAmount", 0f);
		Vector3 escapePosition;
		if(!useEscapeTargetExplicitly)
		{
			if(facingLeft)
			{
				escapePosition = new Vector3(myTransform.position.x - 5f, escapeTarget.position.y , 0);
			}
			else
			{
				escapePosition = new Vector3(myTransform.position.x + 5f, escapeTarget.position.y , 0);
			}
		}
		else
		{
			escapePosition = escapeTarget.position;
		}
		Object.Destroy(controller);
		state = EnemyBipedAIState.NIS;
		if(animate)
		{
			if(hurt)
			{
				anim.Play("EscapeAnticipation");
				while(anim.IsPlaying("EscapeAnticipation")){ yield return null; }
			}
			else
			{
				anim.Play("EscapeAnticipationPainless");
				while(anim.IsPlaying("EscapeAnticipationPainless")){ yield return null; }
			}
		}
		AudioWrapper.PostEvent("DomDroid_Escape", gameObject);
		anim.CrossFade("Escape");
		// Moves at 20 units per second until within 1.4 units, turning toward the target every
		// frame. The extra rotation depends on facing.
		while(Vector3.Distance(transform.position, escapePosition)>1.4f)
		{
			transform.position = Vector3.MoveTowards(transform.position, escapePosition, Time.deltaTime*20f);
			transform.LookAt(escapePosition);
			if(facingLeft)
			{
				transform.Rotate(0,90,90,Space.Self);
			}
			else
			{
				transform.Rotate(180,90,90,Space.Self);
			}
			yield return null;
		}
		anim.CrossFade("EscapeExit");
		AudioWrapper.PostEvent("DomDroid_CelingEscape", gameObject);
		yield return new WaitForSeconds(0.2f);
		// The kick callback fires at most once per droid and is cleared after use.
		if(OnKickDelegate != null)
		{
			OnKickDelegate();
			OnKickDelegate = null;
		}
		yield return new WaitForSeconds(0.3f);		
		if(amControllingCamera)
		{
			PlayerCameraController.instance.DisableCombatCamera();
		}
		while(anim.IsPlaying("EscapeExit"))
		{
			yield return null;
		}
		StartCoroutine(DestroyAllMyBits());
	}
	
	/// <summary>
	/// A short hop up to the ceiling that keeps the controller. The target is 3 units ahead unless
	/// that would pass x 74.8 going left or 85.8 going right, in which case it goes 3 units back.
	/// Example: facing left at x 76, 73 is past 74.8, so the target is x 79.
	/// </summary>
	IEnumerator JumpToCelingCrawl()
	{
		hitColliderBody.enabled = false;
		hitColliderHead.enabled = false;
		Vector3 escapePosition;
		if(facingLeft)
		{
			if(myTransform.position.x - 3f > 74.8f)
			{
				escapePosition = new Vector3(myTransform.position.x - 3f, escapeTarget.position.y , 0);
			}
			else
			{
				escapePosition = new Vector3(myTransform.position.x + 3f, escapeTarget.position.y , 0);
			}
		}
		else
		{
			if(myTransform.position.x + 3f < 85.8f)
			{
				escapePosition = new Vector3(myTransform.position.x + 3f, escapeTarget.position.y , 0);
			}
			else
			{
				escapePosition = new Vector3(myTransform.position.x - 3f, escapeTarget.position.y , 0);
			}
		}
		state = EnemyBipedAIState.NIS;
		anim.Play("EscapeAnticipationPainless");
		while(anim.IsPlaying("EscapeAnticipationPainless")){ yield return null; }
		anim.CrossFade("Escape");
		while(Vector3.Distance(transform.position, escapePosition)>1.4f)
		{
			transform.position = Vector3.MoveTowards(transform.position, escapePosition, Time.deltaTime*20f);
			transform.LookAt(escapePosition);
			if(facingLeft)
			{
				transform.Rotate(0,90,90,Space.Self);
			}
			else
			{
				transform.Rotate(180,90,90,Space.Self);
			}
			yield return null;
		}
		// Rotation resets after the flight. jumpTime is stamped so CrawlingOnCeling can time its 1
		// s crawl.
		transform.rotation = Quaternion.identity;
		anim.CrossFade("CrawlOnCeling");
		state = EnemyBipedAIState.CrawlingOnCeling;
		jumpTime = Time.time;
	}
	
	/// <summary>
	/// The weights come from the int overload of Random.Range, so the upper bound is excluded and
	/// each weight narrows by 10 per attack in a row. The index returned by ReturnPossibility
	/// selects the branch below.
	/// </summary>
	private void DecideWhatToDoOn_ExitChanging()
	{
		float chanceOfAttack = 0f;
		float chanceOfStalk = 0f;
		float chanceOfEscaping = 0f;
		float chanceOfCeling = 0f;
		chanceOfAttack = Random.Range(10, 100-numberOfAttacksInARow*10);
		chanceOfStalk = Random.Range(10, 100-numberOfAttacksInARow*10);
		if(canEscape)
		{
			chanceOfEscaping = Random.Range(10, 100);
		}
		if(canCrawlOnCeling)
		{
			chanceOfCeling = Random.Range(10, 100-numberOfAttacksInARow*10);
		}
		int index = ReturnPossibility(new float[3]{ chanceOfAttack, chanceOfStalk, chanceOfEscaping });
		if(index == 0)
		{
			anim.Play("ChangeToPounce");
			AudioWrapper.PostEvent("DomDroid_PounceAnticipation", gameObject);
			// SwitchToPouncing only sets state. ChangeToPounce then waits for the clip started
			// just above before launching.
			SwitchToPouncing();
			numberOfAttacksInARow++;
		}
		else if(index == 1)
		{
			anim.Play("StalkAnticipation");
			AudioWrapper.PostEvent("DomDroid_StalkAnticipation", gameObject);
			state = EnemyBipedAIState.NIS;
			numberOfAttacksInARow++;
			StartCoroutine(StalkAnticipation());
			StartCoroutine(FadeInCamo());
		}
		else if(index == 200)
		{
			SwitchToEscape();
		}
		else if(index == 2)
		{
			SwitchToCeling();
			numberOfAttacksInARow++;
		}
	}
	
	/// <summary>
	/// The attack and ceiling weights top out at 80 before the streak penalty, and the changing
	/// weight ignores the streak.
	/// </summary>
	private void DecideWhatToDoOn_ExitPounce()
	{
		float chanceOfAttack = 0f;
		float chanceOfStalk = 0f;
		float chanceOfEscaping = 0f;
		float chanceOfCelingCrawl = 0f;
		float chanceOfChanging = 0f;
		chanceOfAttack = Random.Range(10, 80-numberOfAttacksInARow*10);
		chanceOfChanging = Random.Range(10, 100);
		chanceOfStalk = Random.Range(10, 100-numberOfAttacksInARow*10);
		if(canEscape)
		{
			chanceOfEscaping = Random.Range(10, 8);
		}
		if(canCrawlOnCeling)
		{
			chanceOfCelingCrawl = Random.Range(10, 80-numberOfAttacksInARow*10);
		}
		// In single-pounce mode, attack is forced to 100 and escape, ceiling and change are
		// zeroed; the stalk weight still competes.
		if(escapeAfterFirstPounce)
		{
			chanceOfEscaping = 0f;
			chanceOfCelingCrawl = 0f;
			chanceOfAttack = 100f;
			chanceOfChanging = 0f;
		}
		int index = ReturnPossibility(new float[4]{ chanceOfAttack, chanceOfChanging, chanceOfStalk, chanceOfEscaping });
		if(index == 0)
		{
			anim.Play("PounceToPounce");
			AudioWrapper.PostEvent("DomDroid_PounceLand", gameObject);
			AudioWrapper.PostEvent("DomDroid_PounceAnticipation", gameObject);
			state = EnemyBipedAIState.PounceToPounce;
			numberOfAttacksInARow++;
		}
		else if(index == 1)
		{
			anim.Play("PounceToChange");
			AudioWrapper.PostEvent("DomDroid_PounceLand", gameObject);
			state = EnemyBipedAIState.PounceToChanging;
			// Choosing a change resets the streak, so the next decisions start with full weight
			// ranges.
			numberOfAttacksInARow = 0;
		}
		else if(index == 2)
		{
			anim.Play("PounceToStalk");
			AudioWrapper.PostEvent("DomDroid_PounceLand", gameObject);
			AudioWrapper.PostEvent("DomDroid_StalkAnticipation", gameObject);
			state = EnemyBipedAIState.NIS;
			numberOfAttacksInARow++;
			StartCoroutine(PounceToStalk());
			StartCoroutine(FadeInCamo());
		}
		else if(index == 300)
		{
			TurnToFacePlayer();
			SwitchToEscape();
		}
		else if(index == 3)
		{
			TurnToFacePlayer();
			SwitchToCeling();
			numberOfAttacksInARow++;
		}
	}
	
	/// <summary>
	/// After a stalk, the candidates are attack, change or escape; the attack and ceiling weights
	/// shrink with the streak.
	/// </summary>
	private void DecideWhatToDoOn_ExitStalk()
	{
		float chanceOfAttack = 0f;
		float chanceOfChanging = 0f;
		float chanceOfEscaping = 0f;
		float chanceOfCelingCrawl = 0f;
		chanceOfAttack = Random.Range(10, 80-numberOfAttacksInARow*10);
		chanceOfChanging = Random.Range(10, 100);
		if(canEscape)
		{
			chanceOfEscaping = Random.Range(10, 80);
		}
		if(canCrawlOnCeling)
		{
			chanceOfCelingCrawl = Random.Range(10, 80-numberOfAttacksInARow*10);
		}
		int index = ReturnPossibility(new float[3]{ chanceOfAttack, chanceOfChanging, chanceOfEscaping });
		if(index == 0)
		{
			anim.Play("ChangeToPounce");
			AudioWrapper.PostEvent("DomDroid_PounceAnticipation", gameObject);
			// This pounce windup runs with the hit colliders off, like the other pounce starts.
			hitColliderBody.enabled = false;
			hitColliderHead.enabled = false;
			state = EnemyBipedAIState.ChangeToPounce;
			numberOfAttacksInARow++;
		}
		else if(index == 1)
		{
			SwitchToChanging();
			numberOfAttacksInARow = 0;
		}
		else if(index == 200)
		{
			SwitchToEscape();
		}
		else if(index == 2)
		{
			SwitchToCeling();
			numberOfAttacksInARow++;
		}
	}
	
	private void DecideWhatToDoOn_ExitStalkHit()
	{
		
	}
	
	private void DecideWhatToDoOn_ExitPounceHit()
	{
		
	}
	
	/// <summary>
	/// Ends a ceiling volley by hiding the weapon and starting a new drop, so ceiling attacks loop
	/// back into the stalk-fall pounce.
	/// </summary>
	private void DecideWhatToDoOn_AfterShootingFromCeling()
	{
		weapon.gameObject.SetActive(false);
		TurnToFacePlayer();
		Init_StalkFall();
	}
	
	private void SwitchToEscape()
	{
		StartCoroutine(EscapeToTheCeling(false, true));
	}
	
	private void SwitchToCeling()
	{
		StartCoroutine(JumpToCelingCrawl());
	}
	
	private void SwitchToPouncing()
	{
		state = EnemyBipedAIState.ChangeToPounce;
	}
	
	/// <summary>
	/// Public entry that plays the pounce windup and enters ChangeToPounce, which launches once the
	/// clip ends.
	/// </summary>
	public void SwithToPouncingAndPlayAnim()
	{
		anim.Play("ChangeToPounce");
		AudioWrapper.PostEvent("DomDroid_PounceAnticipation", gameObject);
		SwitchToPouncing();
	}
	
	/// <summary>
	/// Starts the vulnerable phase. Hit colliders are on, vulnerability is 1.0, the skin order is
	/// reshuffled, and timer, stage and wasShot are reset before Changing runs.
	/// </summary>
	private void SwitchToChanging()
	{
		hitColliderBody.enabled = true;
		hitColliderHead.enabled = true;
		vulnerability = heightenedVulnerability;
		TurnToFacePlayer();
		Utilities.RandomizeArray(skinArray);
		changeTimer = 0f;
		anim.CrossFade("Change");
		AudioWrapper.PostEvent("DomDroid_Change", gameObject);
		changeStage = 0;
		wasShot = false;
		state = EnemyBipedAIState.Changing;
	}
	
	private void SetUpStalkingState()
	{
		wasShot = false;
		SetUpColliderIgnores();
		hitColliderBody.enabled = false;
		hitColliderHead.enabled = false;
	}
	
	/// <summary>
	/// The stalk duration is the distance to the player's position at this moment divided by 3. For
	/// example, 9 units gives 3 s, during which the 4 units per second walk covers 12 units.
	/// </summary>
	private void SwitchToStalkFinal()
	{
		TurnToFacePlayer();
		anim.CrossFade("StalkWalk");
		AudioWrapper.PostEvent("DomDroid_StalkMovement", gameObject);
		state = EnemyBipedAIState.Stalking;
		checkVisibilityRenderer.material.SetFloat("_CamoAmount", 1f);
		targetPosition = Samus.instance.transform.position;
		timeToStalkFor = Vector3.Distance(transform.position, targetPosition)/3f;
		changeTimer = Time.time;
	}

	/// <summary>
	/// Hiding turns the camo shader fully on; OnUnhide turns it off.
	/// </summary>
	public override void OnHide ()
	{
		myMat.SetFloat("_CamoAmount", 1f);
	}

	public override void OnUnhide ()
	{
		myMat.SetFloat("_CamoAmount", 0f);
	}
	
	/// <summary>
	/// Running out of energy here means reaching 0. A droid that canDie starts the scripted ending;
	/// otherwise it escapes with the hurt animation. Any other hit plays a flinch unless the droid
	/// is in vertical cover.
	/// </summary>
	public override void ShotInTheFront ()
	{
		TakeDamage();
		if(energy <= 0f)
		{
			if(canDie)
			{
				// StartCoroutine runs EndNISEvent up to its first yield before returning, so state
				// is already Dead when this call returns, and later hits take the final-death
				// branch.
				StartCoroutine(EndNISEvent());
				
			}
			else
			{
				StartCoroutine(EscapeToTheCeling(true, true));
			}
		}
		else if(state != EnemyBipedAIState.CoverVerticalHiding)
		{
			if(!headShot)
			{
				PlayShotChestBackAnim();
			}
			else
			{
				PlayShotHeadBackAnim();
			}
		}
	}

	public override void ShotInTheBack ()
	{
		TakeDamage();
		// Hits from behind compare against healthMinimum instead of 0, so a raised floor ends the
		// fight earlier.
		if(energy <= healthMinimum)
		{
			if(canDie)
			{
				StartCoroutine(EndNISEvent());
			}
			else
			{
				StartCoroutine(EscapeToTheCeling(true, true));
			}
		}
		else if(state != EnemyBipedAIState.CoverVerticalHiding)
		{
			if(!headShot)
			{
				PlayShotChestBackAnim();
			}
			else
			{
				PlayShotHeadBackAnim();
			}
		}
	}
	
	/// <summary>
	/// A hit counts only while the droid is visible and neither Invulnerable nor Dead. data[0]
	/// carries the damage. Front or back depends on which side of the droid the player stands
	/// relative to its facing. Example: a droid at x 80 facing right and a player at 85 means a
	/// front hit.
	/// </summary>
	public override void BlasterHitHead(float[] data)
	{
		if(state != EnemyBipedAIState.Invulnerable && checkVisibilityRenderer.isVisible && state != EnemyBipedAIState.Dead)
		{
			wasShot = true;
			timeAtShot = Time.time;
			AudioWrapper.PostEvent("DomDroid_Hit", gameObject);
			if(AudioWrapper.notUsingWwise)
			{
				PlayGunHitSound();
			}

			headShot = true;
			damageTaken = data[0];
			if((Samus.instance.myTransform.position.x > transform.position.x && facingLeft == false) || (Samus.instance.myTransform.position.x < transform.position.x && facingLeft == true))
			{
				ShotInTheFront();
			}
			else
			{
				ShotInTheBack();
			}
			if(state == EnemyBipedAIState.Idle || (state == EnemyBipedAIState.Patrolling && energy > 0))
			{
				PlayerSpotted();
			}
		}
		else if(state == EnemyBipedAIState.Dead)
		{
			leftAlive = false;
			AudioWrapper.PostEvent("E2_Boss_Die", gameObject);
			anim.Play("HeadDeath");
			anim.transform.parent = null;
			StartCoroutine(DestroyAllMyBits());
			Achievements.GrantAchivement("FaceOff");
		}
	}
	
	public override void BlasterHitBody(float[] data)
	{
		if(state != EnemyBipedAIState.Invulnerable && checkVisibilityRenderer.isVisible && state != EnemyBipedAIState.Dead)
		{
			wasShot = true;
			timeAtShot = Time.time;
			AudioWrapper.PostEvent("DomDroid_Hit", gameObject);
			if(AudioWrapper.notUsingWwise)
			{
				PlayGunHitSound();
			}
			
			// Same as BlasterHitHead except for headShot; a body hit also tells nearby allies when
			// it alerts an idle or patrolling droid.
			headShot = false;
			damageTaken = data[0];
			if((Samus.instance.myTransform.position.x > transform.position.x && facingLeft == false) || (Samus.instance.myTransform.position.x < transform.position.x && facingLeft == true))
			{
				ShotInTheFront();
			}
			else
			{
				ShotInTheBack();
			}
			if(state == EnemyBipedAIState.Idle || (state == EnemyBipedAIState.Patrolling && energy > 0))
			{
				PlayerSpotted();
				TellFrindsPlayerWasSpotted();
			}
		}
		else if(state == EnemyBipedAIState.Dead)
		{
			leftAlive = false;
			Achievements.GrantAchivement("FaceOff");
			AudioWrapper.PostEvent("E2_Boss_Die", gameObject);
			anim.Play("ChestDeath");
			anim.transform.parent = null;
			StartCoroutine(DestroyAllMyBits());
		}
	}
	
	/// <summary>
	/// Head hits count double. Example: damageTaken 1 at vulnerability 0.4 removes 0.8 energy for a
	/// head hit and 0.4 for a body hit. Energy is clamped at 0 so the health bar width stays
	/// non-negative.
	/// </summary>
	public override void TakeDamage ()
	{
		if(headShot)
		{
			energy -= damageTaken * 2f * vulnerability;
		}
		else
		{
			energy -= damageTaken * vulnerability;
		}
		if(energy < 0)
		{
			energy = 0;
		}
		// Sparks show only for hits during the Changing phase, the only time vulnerability equals
		// the heightened value.
		if(vulnerability == heightenedVulnerability)
		{
			hitSparks.SetActive(true);
		}
	}
	
	/// <summary>
	/// Blinks the glow five times at 0.2 s intervals, then fades glow and blend to 0 at 1 per
	/// second. MoveTowards returns exactly 0 once within one step, so both != 0 loops end.
	/// </summary>
	IEnumerator FadeOutMySkin()
	{
		myMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.2f);
		myMat.SetFloat("_GlowAmount", 0f);
		yield return new WaitForSeconds(0.2f);
		myMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.2f);
		myMat.SetFloat("_GlowAmount", 0f);
		yield return new WaitForSeconds(0.2f);
		myMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.2f);
		float glowAMount = 1f;
		while(glowAMount != 0f)
		{
			glowAMount = Mathf.MoveTowards(glowAMount, 0f, Time.deltaTime);
			myMat.SetFloat("_GlowAmount", glowAMount);
			yield return null;
		}
		glowAMount = myMat.GetFloat("_BlendAmount");
		while(glowAMount != 0f)
		{
			glowAMount = Mathf.MoveTowards(glowAMount, 0f, Time.deltaTime);
			myMat.SetFloat("_BlendAmount", glowAMount);
			yield return null;
		}
		myMat.SetFloat("_GlowAmount", 0f);
		myMat.SetFloat("_BlendAmount", 0f);
	}
	
	/// <summary>
	/// Scripted ending. It removes the controller, makes the hit colliders triggers, marks the
	/// droid Dead, and hands the player to the NIS. It then plays the death animation and two
	/// dialogues, waiting for each callback, before giving control back and releasing the camera.
	/// </summary>
	IEnumerator EndNISEvent()
	{
		Object.Destroy(controller);
		hitColliderHead.isTrigger = true;
		hitColliderBody.isTrigger = true;
		EndBossNIS.instance.DroidWounded();
		state = EnemyBipedAIState.Dead;
		Samus.instance.transferToNIS = true;
		TurnToFacePlayer();
		// Pulls the body back inside the x range 72.66–87.5 before the death animation lands.
		if(myTransform.position.x > 87.5f)
		{
			float distance = myTransform.position.x - 87.5f;
			StartCoroutine(ShiftPositionOnDeath(false, distance));
		}
		else if(myTransform.position.x < 72.66f)
		{
			// This formula simplifies to 72.66 - x. Example: at x 71, the distance is (1 -
			// 0.54/2.2) × 2.2 = 1.66, moving the droid to 72.66.
			float distance = (1f-(myTransform.position.x-70.46f)/2.2f)*2.2f;
			StartCoroutine(ShiftPositionOnDeath(true, distance));
		}
		AudioWrapper.PostEvent("E2_Boss_Damage", gameObject);
		anim.Play("Death_Start", PlayMode.StopAll);
		StartCoroutine(FadeOutMySkin());
		while(anim["Death_Start"].normalizedTime < 0.4f){
			yield return null;
		}
		// Partway through Death_Start, the body moves to z 0.2, is mirrored through localScale
		// when facing left, and is unparented.
		myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0.2f);
		if(facingLeft)
		{
			charTransform.localScale = new Vector3(-1f,1f,1f);
		}
		myTransform.parent = null;
		while(anim.IsPlaying("Death_Start")){
			yield return null;
		}
		anim.Play("Death_Idle");
		yield return new WaitForSeconds(0.5f);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("After Fight"), this, CallBackFromFirstDialogue);
		while(!firstNISSwitch)
		{
			yield return null;
		}
		GlitchScreenEffect.instance.PlayGlitchEvent();
		yield return new WaitForSeconds(1.5f);
		StatusScreen.instance.ScrambleRule3();
		// The 16 s wait spaces the second dialogue after the status-screen scramble.
		yield return new WaitForSeconds(16f);
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Discover Lying"), this, MonologueCallback);
		while(!secondNISSwitch)
		{
			yield return null;
		}
		Samus.instance.enabled = true;
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		EndBossNIS.instance.DroidDefeated();
		shouldControlCamera = false;
		DisableCombatCamera();
	}
	
	private void StartScaryLieMusic()
	{
		StartCoroutine(StartLieMusicCoroutine());
	}
	
	/// <summary>
	/// Posts the music event 1.3 s after StartScaryLieMusic is called, on Level2AmbienceAndMusic's
	/// object.
	/// </summary>
	private IEnumerator StartLieMusicCoroutine()
	{
		yield return new WaitForSeconds(1.3f);
		AudioWrapper.PostEvent("Area2_DroidDeathMusic", Level2AmbienceAndMusic.go);
	}
	
	/// <summary>
	/// Slides the droid sideways at 6 units per second. MoveTowards lands exactly on newPos, so the
	/// equality check ends the loop.
	/// </summary>
	IEnumerator ShiftPositionOnDeath(bool shouldGoRight, float distance)
	{
		if(shouldGoRight)
		{
			Vector3 newPos = new Vector3(myTransform.position.x + distance, myTransform.position.y, myTransform.position.z);
			while(myTransform.position != newPos)
			{
				Debug.Log("Moving right");
				myTransform.position = Vector3.MoveTowards(myTransform.position, newPos, Time.deltaTime*6f);
				yield return null;
			}
		}
		else
		{
			Vector3 newPos = new Vector3(myTransform.position.x - distance, myTransform.position.y, myTransform.position.z);
			while(myTransform.position != newPos)
			{
				Debug.Log("Moving left");
				myTransform.position = Vector3.MoveTowards(myTransform.position, newPos, Time.deltaTime*6f);
				yield return null;
			}
		}
	}
	
	private void CallBackFromFirstDialogue()
	{
		firstNISSwitch = true;
	}
	
	private void MonologueCallback()
	{
		secondNISSwitch = true;
	}
	
	/// <summary>
	/// An override with an empty body, so nothing from the base OnGUI runs for this droid.
	/// </summary>
	public override void OnGUI ()
	{
	}
	
	/// <summary>
	/// Destroys the droid's whole GameObject immediately.
	/// </summary>
	public void OnMercyDestroy()
	{
		Object.Destroy(gameObject);
	}
	
	/// <summary>
	/// Empty override, so this droid does nothing when IWantToStabYou is called.
	/// </summary>
	public override void IWantToStabYou(Samus s){}
}
