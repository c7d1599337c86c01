/*
 * Moves the player up or down a ladder between two or three landings. Trigger colliders for the
 * top, bottom and optional middle landings report through delegates and set topIn, midIn or
 * bottomIn. Update reads the vertical axis for the landing the player stands in, picks three
 * waypoints and starts Climb. Climb walks to a back point, climbs to the other landing's back
 * point, steps out to its front point, then restores facing and state and calls the EndClimbEvent
 * hook. The climbing flag blocks new climbs and trigger entries until Climb finishes.
 */
using UnityEngine;
using System.Collections;

public class LadderClimber : SavableObject
{
    public AnimationClip ladderClimbAnim;
    public ColliderWithDelegates middleCollider;
    public ColliderWithDelegates topCollider;
    public ColliderWithDelegates bottomCollider;
    public Transform middlePoint;
    public Transform middleBackPoint;
    public Transform topBackPoint;
    public Transform topPoint;
    public Transform bottomBackPoint;
    public Transform bottomPoint;
    /// <summary>
    /// Also decides whether the bottom trigger is hooked up at all, so without it bottomIn stays
    /// false and the middle landing offers no downward climb.
    /// </summary>
    public bool canClimbDown;

    /// <summary>
    /// Is player currently climbing?
    /// </summary>
    bool climbing;
    /// <summary>
    /// Set by whichever landing trigger the player enters first and cleared on exit, so only one of
    /// topIn, midIn and bottomIn turns on at a time.
    /// </summary>
    bool triggered;
    /// <summary>
    /// Waypoints chosen in Update just before Climb starts: the approach point, the far end of the
    /// climb and the exit point.
    /// </summary>
    Vector3 point1, point2, point3;
    
    /// <summary>
    /// Is this a ladder that leads from one shaft (like interior -> exterior)?
    /// </summary>
    public bool justTopAndBottom;
    bool topIn, midIn, bottomIn;
    
    /// <summary>
    /// Will the player be facing a special direction when they exit?
    /// </summary>
    public bool controlExitFacing;
    public bool exitFaceLeft;
    /// <summary>
    /// Each set is enabled when a climb starts toward its end and disabled when a climb ends away
    /// from it.
    /// </summary>
    public GameObject[] stuffToEnableOnTop, stuffToEnableOnBottom;

    void Start ()
    {
        // A top-and-bottom ladder never listens to the middle trigger, so midIn stays false.
        if(!justTopAndBottom)
        {
            middleCollider.Enter += MiddleEnter;
            middleCollider.Exit += MiddleExit;
        }

        topCollider.Enter += TopEnter;
        topCollider.Exit += TopExit;

        if(canClimbDown)
        {
            bottomCollider.Enter += BottomEnter;
            bottomCollider.Exit += BottomExit;
        }
    }

    void Update ()
    {
        // No climb starts while one is running, during NIS, or while Time.timeScale is not exactly
        // 1.
        if(!climbing && Samus.state != Samus.State.NIS && Time.timeScale == 1)
        {
            if(bottomIn)
            {
                // The stick must pass 0.75 upward, and an airborne player cannot start a climb.
                if(Inputs.GetAxisVertical() > 0.75f && Samus.state != Samus.State.Airborne)
                {
                    climbing = true;
                    TutorialMessages.Disable();

                    // With a middle landing, a climb from the bottom stops there (bottomBack,
                    // middleBack, middle); otherwise it runs on to the top.
                    if(!justTopAndBottom)
                    {
                        point1 = bottomBackPoint.position;
                        point2 = middleBackPoint.position;
                        point3 = middlePoint.position;
                    }
                    else
                    {
                        point1 = bottomBackPoint.position;
                        point2 = topBackPoint.position;
                        point3 = topPoint.position;
                    }
                    StartCoroutine(Climb());
                }
            }
            else if(midIn)
            {
                if(Inputs.GetAxisVertical() > 0.75f && Samus.state != Samus.State.Airborne && Samus.state != Samus.State.NIS)
                {
                    climbing = true;
                    TutorialMessages.Disable();
                    point1 = middleBackPoint.position;
                    point2 = topBackPoint.position;
                    point3 = topPoint.position;
                    StartCoroutine(Climb());
                }


                // Climbing down from the middle needs canClimbDown and the stick below -0.75; one
                // axis value cannot pass both this test and the upward one.
                if(canClimbDown && Inputs.GetAxisVertical() < -0.75f && Samus.state != Samus.State.Airborne && Samus.state != Samus.State.NIS)
                {
                    climbing = true;
                    TutorialMessages.Disable();
                    point1 = middleBackPoint.position;
                    point2 = bottomBackPoint.position;
                    point3 = bottomPoint.position;
                    StartCoroutine(Climb());
                }
            }
            else if(topIn)
            {
                if(Inputs.GetAxisVertical() < -0.75f && Samus.state != Samus.State.Airborne && Samus.state != Samus.State.NIS)
                {
                    climbing = true;
                    TutorialMessages.Disable();

                    if(!justTopAndBottom)
                    {
                        point1 = topBackPoint.position;
                        point2 = middleBackPoint.position;
                        point3 = middlePoint.position;
                    }
                    else
                    {
                        point1 = topBackPoint.position;
                        point2 = bottomBackPoint.position;
                        point3 = bottomPoint.position;
                    }
                    
                    StartCoroutine(Climb());
                }
            }
        }
    }

    void BottomEnter (Collider other)
    {
        // Ignored while climbing or while another landing trigger is already active.
        if(other.gameObject.tag == "PlayerController" && !climbing && !triggered && !climbing)
        {
            triggered = true;
            bottomIn = true;
            Debug.Log(Strings.UseLadderUp);
            TutorialMessages.DisplayMessage(Strings.UseLadderUp, null, true);
        }
    }

    void BottomExit (Collider other)
    {
        // An exit by the player always clears the prompt and the flags, even if the matching enter
        // was ignored.
        if(other.gameObject.tag == "PlayerController")
        {
            TutorialMessages.Disable();
            triggered = false;
            bottomIn = false;
        }
    }

    void MiddleEnter (Collider other)
    {
        if(other.gameObject.tag == "PlayerController" && !climbing && !triggered && !climbing)
        {
            triggered = true;
            midIn = true;
            TutorialMessages.DisplayMessage(Strings.UseLadderBoth, null, true);
        }
    }

    void MiddleExit (Collider other)
    {
        if(other.gameObject.tag == "PlayerController")
        {
            TutorialMessages.Disable();
            midIn = false;
            triggered = false;
        }
    }

    void TopEnter (Collider other)
    {
        if(other.gameObject.tag == "PlayerController" && !climbing && !triggered)
        {
            triggered = true;
            topIn = true;
            TutorialMessages.DisplayMessage(Strings.UseLadderDown, null, true);
        }
    }

    void TopExit (Collider other)
    {
        if(other.gameObject.tag == "PlayerController")
        {
            TutorialMessages.Disable();
            topIn = false;
            triggered = false;
        }
    }

    /// <summary>
    /// Moves at fixed speeds: 8 units per second to and from the ladder (4 when submerged) and 2.35
    /// while climbing, so a 4.7-unit climb takes 2 s.
    /// </summary>
    IEnumerator Climb ()
    {
        Samus.state = Samus.State.NIS;
        Samus.instance.HolsterWeaponSimple();
        Samus player = Samus.instance;
        Transform trans = player.transform;
        Transform rot = player.charTransform;
        
        // Compares positions to find the direction. A start at topBackPoint means heading down, so
        // the bottom set is enabled; any other start, including going down from the middle,
        // enables the top set.
        if(point1 == topBackPoint.position)
        {
            foreach(GameObject g in stuffToEnableOnBottom)
            {
                g.SetActive(true);
            }
        }
        else
        {
            foreach(GameObject g in stuffToEnableOnTop)
            {
                g.SetActive(true);
            }
        }
        
        player.currentSpeed = 0;
        // The player faces yaw 0 on the ladder and is turned left or right once out.
        rot.eulerAngles = new Vector3(0, 0, 0);
        player.anim.AddClip(ladderClimbAnim, "climbLadder");
        player.anim.CrossFade("Walk");

        // The equality loops end because Vector3.MoveTowards lands exactly on the target once
        // within one step.
        while(trans.position != point1)
        {
            if(!Samus.instance.submerged)
            {
                trans.position = Vector3.MoveTowards(trans.position, point1, Time.deltaTime * 8);
            }
            else
            {
                trans.position = Vector3.MoveTowards(trans.position, point1, Time.deltaTime * 4f);
            }

            yield return null;
        }

        player.anim.Play("climbLadder");
        AudioWrapper.PostEvent("E2_ClimbLadder_Start", Samus.instance.gameObject);

        while(trans.position != point2)
        {
            trans.position = Vector3.MoveTowards(trans.position, point2, Time.deltaTime * 2.35f);
            yield return null;
        }

        AudioWrapper.PostEvent("E2_ClimbLadder_Stop", Samus.instance.gameObject);
        player.anim.CrossFade("Idle", 0.5f);

        while (trans.position != point3)
        {
            if (!Samus.instance.submerged)
            {
                trans.position = Vector3.MoveTowards(trans.position, point3, Time.deltaTime * 8);
            }
            else
            {
                trans.position = Vector3.MoveTowards(trans.position, point3, Time.deltaTime * 4f);
            }

            yield return null;
        }

        // controlExitFacing overrides the facing the player had before the climb.
        if(controlExitFacing)
        {
            if(exitFaceLeft)
            {
                rot.eulerAngles = new Vector3(0, -90, 0);
            }
            else 
            {
                rot.eulerAngles = new Vector3(0, 90, 0);
            }
        }
        else if(Samus.facingLeft)
        {
            rot.eulerAngles = new Vector3(0, -90, 0);
        }
        else
        {
            rot.eulerAngles = new Vector3(0, 90, 0);
        }
        
        player.anim.RemoveClip("climbLadder");

        // A submerged player ends in the submerged idle animation and state instead of Idle.
        if(!Samus.instance.submerged)
        {
            player.anim.CrossFade("Idle");
            Samus.state = Samus.State.Idle;
        }
        else
        {
            player.anim.CrossFade("IdleSubmergedInWater");
            Samus.state = Samus.State.SubmergedIdle;
        }

        // Runs before climbing is cleared and before the end objects are disabled.
        EndClimbEvent();
        climbing = false;

        // Disables the set for the end the player left: a climb from topBackPoint disables the top
        // set, any other climb the bottom set.
        if(point1 == topBackPoint.position)
        {
            foreach(GameObject g in stuffToEnableOnTop)
            {
                g.SetActive(false);
            }
        }
        else
        {
            foreach(GameObject g in stuffToEnableOnBottom)
            {
                g.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Empty hook run at the end of every climb; LadderClimberCivic overrides it.
    /// </summary>
    public virtual void EndClimbEvent ()
    {
    }

    /// <summary>
    /// Turns the character 90 degrees left of its starting yaw at 200 degrees per second, about
    /// 0.45 s.
    /// </summary>
    IEnumerator TurnToTheLeft ()
    {
        float i = Samus.instance.charTransform.eulerAngles.y;
        float r = 0;

        while(r != -90)
        {
            r = Mathf.MoveTowards(r, -90, Time.deltaTime * 200);
            Samus.instance.charTransform.eulerAngles = new Vector3(0, i + r, 0);
            yield return null;
        }
    }

    IEnumerator TurnToTheRight ()
    {
        float i = Samus.instance.charTransform.eulerAngles.y;
        float r = 0;

        while(r != 90)
        {
            r = Mathf.MoveTowards(r, 90, Time.deltaTime * 200);
            Samus.instance.charTransform.eulerAngles = new Vector3(0, i + r, 0);
            yield return null;
        }
    }
}
