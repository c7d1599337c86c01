/*
 * Buttons that send an elevator to one end, walk Samus to the button, play turn and press
 * animations with sounds, raise the doors and then board. Used starts the walk, and the walk calls
 * ArivedAtButton by name on arrival. ElevatorButtonDomestic refuses repeat uses in easy mode.
 * ElevatorButtonToLabs starts a conversation on its first use and boards only from DialogueEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ElevatorButton : SavableObject 
{
    public Elevator targetElevator;
    public Animation doors;
    public bool leftSide;

    public bool isEndPoint;

    void Talk()
    {
        OnScreenMessages.ShowText(Strings.iCant);
    }

    void WiFi()
    {
        OnScreenMessages.ShowText(Strings.iCantInterface);
    }

    public virtual void Used()
    {
        // The arrival coroutine is passed by name as a string, so renaming ArivedAtButton breaks
        // the callback unless this string changes too.
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.3f, false, this, "ArivedAtButton", null, null, true));
    }

    public virtual IEnumerator ArivedAtButton()
    {
        // isEndPoint picks where the elevator goes: the top for an end point, the bottom
        // otherwise.
        if(isEndPoint)
        {
            targetElevator.PopToTop();
        }
        else
        {
            targetElevator.PopToBottom();
        }

        // Either branch turns 90 degrees toward the button from the side Samus faces and waits for
        // the turn to finish before the yaw is snapped to 0.
        if (!Samus.facingLeft)
        {
            Samus.instance.anim.Play("TurnCCW90");
            
            while(Samus.instance.anim.IsPlaying("TurnCCW90"))
            {
                yield return null;
            }
        }
            
        else
        {
            Samus.instance.anim.Play("TurnCW90");
            while (Samus.instance.anim.IsPlaying("TurnCW90"))
            {
                yield return null;
            }
        }

        Samus.instance.charTransform.eulerAngles = new Vector3(0, 0, 0);

        Samus.instance.anim.Play("PickUp");

        // The button sound is posted once the press clip is 40% through, and the rest of the clip
        // plays out before the doors raise.
        while(Samus.instance.anim["PickUp"].normalizedTime < 0.4f)
        {
            yield return null;
        }

        AudioWrapper.PostEvent("E2_PushElevatorButton", gameObject);

        while (Samus.instance.anim.IsPlaying("PickUp"))
        {
            yield return null;
        }

        doors.Play("raise");
        AudioWrapper.PostEvent("E2_HeavyElevatorDoorsOpen", doors.gameObject);

        // The second turn faces the elevator: clockwise on the left side, counterclockwise
        // otherwise. The yaw is then set to 90 or -90 and facingLeft is updated so later turns
        // pick the right direction.
        string animName = "TurnCCW90";
        if(leftSide)
        {
            animName = "TurnCW90";
        }

        Samus.instance.anim.Play(animName);

        while(Samus.instance.anim.IsPlaying(animName))
        {
            yield return null;
        }

        if(leftSide)
        {
            Samus.instance.charTransform.eulerAngles = new Vector3(0, 90, 0);
            Samus.facingLeft = false;
        }
        else
        {
            Samus.instance.charTransform.eulerAngles = new Vector3(0, -90, 0);
            Samus.facingLeft = true;
        }
        
        Samus.instance.anim.Play("Idle");

        // Boarding starts only after the second turn has finished and Idle is playing.
        targetElevator.GetIntoElevator(leftSide);
    }
}

public class ElevatorButtonDomestic : ElevatorButton
{
    public int timesUsed = 0;

    public override void Used()
    {
        // A use is refused with a message only when easy mode is on, the button was already used
        // and hasVacumed is false. Example: easyMode true, timesUsed 1, hasVacumed false shows the
        // message. timesUsed rises only on accepted uses.
        if (timesUsed < 1 || !Settings.easyMode || VacumTestSpeaker.hasVacumed)
        {
            StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.3f, false, this, "ArivedAtButton", null, null, true));
            timesUsed++;
        }
        else
        {
            OnScreenMessages.ShowText(Strings.domesticElevatorEasyMode);
        }
    }
}

public class ElevatorButtonToLabs : ElevatorButton
{
    public bool usedOnce = false;
    public Delegates.BoolDelegate CanPlayerLie;
    /// <summary>
    /// Maps the CanLie name to the delegate, so the Leave Civic conversation can query
    /// UserData.canLie through it.
    /// </summary>
    Dictionary<string, Delegates.BoolDelegate> conversationDelegates = new Dictionary<string, Delegates.BoolDelegate>();

    bool _CanPlayerLie()
    {
        return UserData.canLie;
    }

    void Start()
    {
        // Filled in Start, so the dictionary holds the delegate before any arrival can build the
        // conversation.
        CanPlayerLie += _CanPlayerLie;
        conversationDelegates["CanLie"] = CanPlayerLie;
    }

    /// <summary>
    /// Same arrival sequence as the base class, except that boarding is deferred on the first use.
    /// </summary>
    public override IEnumerator ArivedAtButton()
    {
        if (isEndPoint)
        {
            targetElevator.PopToTop();
        }
        else
        {
            targetElevator.PopToBottom();
        }

        if (!Samus.facingLeft)
        {
            Samus.instance.anim.Play("TurnCCW90");

            while (Samus.instance.anim.IsPlaying("TurnCCW90"))
            {
                yield return null;
            }
        }

        else
        {
            Samus.instance.anim.Play("TurnCW90");
            while (Samus.instance.anim.IsPlaying("TurnCW90"))
            {
                yield return null;
            }
        }

        Samus.instance.charTransform.eulerAngles = new Vector3(0, 0, 0);

        Samus.instance.anim.Play("PickUp");

        while (Samus.instance.anim["PickUp"].normalizedTime < 0.4f)
        {
            yield return null;
        }

        AudioWrapper.PostEvent("E2_PushElevatorButton", gameObject);

        while (Samus.instance.anim.IsPlaying("PickUp"))
        {
            yield return null;
        }

        doors.Play("raise");
        AudioWrapper.PostEvent("E2_HeavyElevatorDoorsOpen", doors.gameObject);

        string animName = "TurnCCW90";
        if (leftSide)
        {
            animName = "TurnCW90";
        }

        Samus.instance.anim.Play(animName);

        while (Samus.instance.anim.IsPlaying(animName))
        {
            yield return null;
        }

        if (leftSide)
        {
            Samus.instance.charTransform.eulerAngles = new Vector3(0, 90, 0);
            Samus.facingLeft = false;
        }
        else
        {
            Samus.instance.charTransform.eulerAngles = new Vector3(0, -90, 0);
            Samus.facingLeft = true;
        }

        Samus.instance.anim.Play("Idle");

        // First use marks the button, saves that state and opens the Leave Civic conversation with
        // this object as owner, and boarding waits for DialogueEnd. Later uses, or uses after a
        // load has set usedOnce, board at once.
        if(!usedOnce)
        {
            usedOnce = true;
            SaveManager.AddGameObjectToSaveList(gameObject);
            DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Leave Civic", conversationDelegates), this);
        }
        else
        {
            targetElevator.GetIntoElevator(leftSide);
        }
    }

    /// <summary>
    /// Completes the first-use path by boarding the elevator that ArivedAtButton held back.
    /// </summary>
    void DialogueEnd()
    {
        targetElevator.GetIntoElevator(leftSide);
    }

    public override void SaveManager_Load()
    {
        // Loading restores only usedOnce, so after a reload the conversation is skipped and the
        // button boards directly.
        usedOnce = true;
    }
}
