/*
 * A glitching security droid that alternates between idling and 180-degree turns every three or
 * four seconds until it spots the player. It then walks toward them at glitchWalkSpeed and grabs
 * them when closer than 0.85 units. Each frame, Update refreshes a text health bar, takes or
 * releases the combat camera, and dispatches on myState. A takedown from behind alerts the droid's
 * friends halfway through its animation, then kills this droid, and its controller ignores
 * collisions with the player's cover and hit colliders.
 */
using UnityEngine;

public class SecurityDroid_Glitching : EnemyBipedAI {
    
	public SecurityDroid_Glitching.State myState;
	private float genericTimer;

	private float glitchWaitTime;
	private float glitchWalkSpeed = 2;
	
	public ParticleSystem electricalParticle;
    

    private bool toldMyFriends;
    /// <summary>
    /// Fired once on the first sighting, then cleared.
    /// </summary>
    public Delegates.VoidDelegate OnPlayerSpottedDel;

    public bool takeEqualHeadBodyDamage;

    public bool noCombatMusic;

    /// <summary>
    /// These alternative initialisers set the walk speed and a three-point energy pool, and switch
    /// the droid to its blue variant.
    /// </summary>
    public void Init_BlueHealth3Speed3()
    {
        glitchWalkSpeed = 3.0f;
        energy = 3;
        energyOnStart = 3;
        SetToBlue();
    }

    public void Init_BlueHealth3Speed1()
    {
        glitchWalkSpeed = 1.0f;
        energy = 3;
        energyOnStart = 3;
        SetToBlue();
    }

	public override void DomesticStart ()
	{
        if(Application.loadedLevelName == "CombatTests")
        {
            // In the combat test scene, the walk speed is scaled by a test modifier.
            glitchWalkSpeed = glitchWalkSpeed * CombatTestModifier.glitchBotSpeed;
        }
        
        facingLeft = false;
		genericTimer = Time.time;
		// The int overload of Random.Range excludes the max, so the wait is 3 or 4 seconds.
		glitchWaitTime = Random.Range(3,5);
		anim.Play("GlitchIdle");

        Physics.IgnoreCollision(controller, Samus.instance.coverColliderLeft);
        Physics.IgnoreCollision(controller, Samus.instance.coverColliderRight);
        Physics.IgnoreCollision(controller, Samus.instance.hitColliderBody);
        Physics.IgnoreCollision(controller, Samus.instance.hitColliderHead);
	}
		// Update is called once per frame
	public override void Update () {

        screenPos = mainCam.WorldToScreenPoint(charTransform.position);
        healthBarBGRect = new Rect(screenPos.x - (Screen.width * 0.1f), Screen.height - screenPos.y + (Screen.height * 0.02f), (Screen.width * 0.2f), 10);

        // Six slots, each filled where health*6 >= i: health 0.5 gives i from 0 to 3, so four
        // dashes and two spaces; any health above zero fills at least slot 0, and zero fills none.
        float health = energy / energyOnStart;
        healthString = "|";
        for (int i = 0; i < 6; i++)
        {
            if (health * 6 >= i && health > 0)
            {
                healthString += "-";
            }
            else
            {
                healthString += " ";
            }
        }
        healthString += "|";

        CheckVisibilityWithDelay();

        distanceToPlayer = Vector3.Distance(transform.position, player.position);

        if (shouldControlCamera)
        {

            if (!amControllingCamera)
            {
                // Takes the camera within 12 units only if no other mode holds it, and releases it
                // past 14; the gap stops flicker at the boundary.
                if (distanceToPlayer < 12 && !cam.locked && !cam.combatCam && !cam.elevatorAction)
                {
                    PlayerCameraController.instance.EnableCombatCamera(myTransform);
                    amControllingCamera = true;
                }
            }
            else
            {
                if (distanceToPlayer > 14)
                {
                    DisableCombatCamera();
                }
            }
        }

        // NIS has no case, so a droid in that state runs only the shared checks above.
        switch (myState)
        {
            case State.Idle:
                GlitchIdle();
                break;
            case State.Turning:
                Turning();
                break;
            case State.MovingTowardsPlayer:
                MovingTowardsPlayer();
                break;
            case State.TakenDown:
                TakenDown();
                break;
        }
	
	}

	private void GlitchIdle()
	{
        if(controller)
        MoveController();

		ScanForPlayer();
		
		if(genericTimer + glitchWaitTime < Time.time)
		{
			// The facing flag and rotation flip only when Turn180 finishes, in Turning.
			anim.Play("Turn180");
			myState = State.Turning;
		}
	}

	private void Turning()
	{
        if (controller)
            MoveController();

		if(!anim.IsPlaying("Turn180"))
		{
			anim.Play("GlitchIdle");
			if(facingLeft)
			{
				charTransform.localEulerAngles = rightRotation;
				facingLeft = false;
			}
			else
			{
				charTransform.localEulerAngles = leftRotation;
				facingLeft = true;
			}
			myState = State.Idle;
			genericTimer = Time.time;
			glitchWaitTime = Random.Range(3,5);
		}
	}

    private void MovingTowardsPlayer()
    {
        TurnToFacePlayer();

        if (facingLeft)
        {
            currentSpeed = -glitchWalkSpeed;
        }
        else
        {
            currentSpeed = glitchWalkSpeed;
        }

        if(controller)
        MoveController();

        float distanceOfGrabCheck = Vector3.Distance(myTransform.position, Samus.instance.transform.position);

        // A grab hands control to the player and removes this droid at once.
        if (distanceOfGrabCheck < 0.85f)
        {
            Samus.instance.GrabbedByGlitchDroid(facingLeft);
            Destroy(gameObject);
        }
    }

    private void TakenDown()
    {
        // Halfway through the takedown the droid alerts its friends, once, guarded by
        // toldMyFriends.
        if(anim["TakenDownBehind"].normalizedTime > 0.5f && !toldMyFriends)
        {
            toldMyFriends = true;
            TellFrindsPlayerWasSpotted();
        }
        if (!anim.IsPlaying("TakenDownBehind"))
        {
            // Unparents the animated model before the destruction coroutine starts.
            anim.transform.parent = null;
            state = EnemyBipedAIState.Dead;
            SecurityDroidGlitchingDeath();
            StartCoroutine(DestroyAllMyBits());
        }
    }
	
	public override void PlayerSpotted()
    {
        // aggro makes this run once; sightings relayed back through PlayerSpottedByFriend are
        // ignored after that.
        if (!aggro)
        {
            state = EnemyBipedAIState.Advancing;

            aggro = true;
            if(OnPlayerSpottedDel != null)
            {
                OnPlayerSpottedDel();
                OnPlayerSpottedDel = null;
            }

            if (!noCombatMusic)
            {
                AudioWrapper.EnemySpottedPlayer(gameObject);
            }

            // Puts GlitchIdle on layer 2 and limits it to the spine, so the upper body keeps
            // glitching while Walk drives the rest.
            anim["GlitchIdle"].layer = 2;
            anim["GlitchIdle"].AddMixingTransform(spine);
            myState = State.MovingTowardsPlayer;
            anim.CrossFade("Walk");
            TellFrindsPlayerWasSpotted(); 
        }
    }

    private void PlayerSpottedByFriend()
    {
        PlayerSpotted();
    }

    private void SecurityDroidGlitchingDeath()
    {
        myState = State.NIS;
        electricalParticle.emissionRate = 0;
    }

    private void PlayerWantsTakeDown()
    {
        anim.Play("TakenDownBehind");
        myState = State.TakenDown;
    }

    public override void TakeDamage()
    {
        // Any damage counts as spotting the player.
        PlayerSpotted();

        // Head shots cost double unless takeEqualHeadBodyDamage is set: with damageTaken 1.5, a
        // head shot removes 3. Energy is clamped at 0 either way.
        if (!takeEqualHeadBodyDamage)
        {
            if (headShot)
            {
                energy -= damageTaken * 2.0f;
            }
            else
            {
                energy -= damageTaken;
            }

            if (energy < 0)
            {
                energy = 0;
            }
        }
        else
        {
            energy -= damageTaken;

            if (energy < 0)
            {
                energy = 0;
            }
        }
    }

    public enum State
    {
        Idle,
        Turning,
        MovingTowardsPlayer,
        TakenDown,
        NIS
    }
}
