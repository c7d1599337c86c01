/*
 * Elevator panel that, after the player walks up and presses it, either plays the graduation
 * ending when merit points are exactly 8 or starts one of two conversations. The ending turns the
 * screens on, moves the camera, turns the player right and runs the "Graduation" conversation; its
 * callback opens the doors, turns the screens off and puts the player into the target elevator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PartyElevatorPanel : MonoBehaviour {

    public Transform camPoint;
    public Material buttonOn;
    public Animation doors;
    public GameObject[] screenStuff;
    public Elevator targetElevator;
    bool threatLevelOff;
    public Delegates.BoolDelegate HasSeenCross;
    public Delegates.BoolDelegate HasTalkedCross;

	/// <summary>
	/// Passed only to the "Not Graduation" conversation, which can look up the two flag queries by
	/// these keys.
	/// </summary>
	public Dictionary<string,Delegates.BoolDelegate> conversationDelegates = new Dictionary<string, Delegates.BoolDelegate>();

    bool _HasSeenCross() {
        return UserData.hasSeenCrucifictions;
    }

    bool _HasTalkedCross() {
        return DomesticTestSpeaker.hasTalkedAboutTheCross;
    }

	void Start() {
        // Delegates are immutable, so the dictionary keeps the values assigned here; later += on
        // these fields would not change its entries.
        HasSeenCross += _HasSeenCross;
        HasTalkedCross += _HasTalkedCross;
        conversationDelegates["SeenCross"]     = HasSeenCross;
        conversationDelegates["TalkedCross"]   = HasTalkedCross;
    }

    void WiFi() {
        Talk();
    }

    void Used() {
        Talk();
    }

    void Talk() {
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(
			transform.position,0.4f,false,this,"PlayerArivedAtInteractiveObject"));
    }

    IEnumerator PlayerArivedAtInteractiveObject() { 
        yield return new WaitForSeconds(0.2f);
        Samus.instance.anim.Play("PushButton");
        AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);

        yield return new WaitForSeconds(2f);

        // The count must be exactly 8; any other value, including a higher one, goes to the
        // conversation branch.
        if(UserData.level2MeritPoints == 8) {
            StartCoroutine(PlayEndEvent());
        }
        else {
            // "Not Graduation" plays only while the mainframe is not wiped and the civic
            // conversation has not happened; otherwise "Return Civic" plays.
            if(!MainframeTerminal.wiped && !UserData.hasHadCivicConversation) {
                DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Not Graduation",conversationDelegates),this);
            }
            else {
                DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Return Civic"),this);
            }
        }
    }

    IEnumerator PlayEndEvent() {
        foreach(GameObject g in screenStuff) {
            g.SetActive(true);
        }
        // The first screen object is the sound source, so screenStuff must have at least one
        // element.
        AudioWrapper.PostEvent("E2_1_ScreenSwitchesOn",screenStuff[0]);
        Samus.instance.CameraTriggerEntered(camPoint.position,true,true,false);
        yield return new WaitForSeconds(0.5f);
        Samus.instance.anim.Play("Turn180");
        // The player is set to face right only after the turn animation finishes, then returned to
        // Idle.
        while(Samus.instance.anim.IsPlaying("Turn180")) { yield return null;}
        Samus.instance.SetOrientationToRight();
        Samus.instance.anim.Play("Idle");
        yield return new WaitForSeconds(0.5f);
        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Graduation"),this,CallBackFromEndDialogue);
    }

    void CallBackFromEndDialogue() {
        StartCoroutine(OpenDoorAndExit());
    }

    IEnumerator OpenDoorAndExit() {
        doors.Play("raise");
        AudioWrapper.PostEvent("E2_HeavyElevatorDoorsOpen",doors.gameObject);
        yield return new WaitForSeconds(0.5f);

        // The screens turn off 0.5 s after the doors start rising, and the elevator is entered 0.5
        // s after that.
        foreach(GameObject g in screenStuff) {
            g.SetActive(false);
        }

        yield return new WaitForSeconds(0.5f);
        targetElevator.GetIntoElevator(true);
    }

    void DialogueEnd() {
        Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;
    }

    void AccessGranted() {

    }
}
