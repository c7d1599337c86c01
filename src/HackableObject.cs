/*
 * Base for objects the player hacks over WiFi. The first WiFi message walks the player to
 * walkToHackPoint and opens the Ascii hack screen with myGameObjects. Later WiFi messages, or
 * leaving the hack screen after success, go to WiFiAcessAfterHackComplete. The hack counts as done
 * once the CyberBotKilled message has arrived requiredCyberBotsKilled times. That sets hasHacked
 * and calls the subclass hook.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HackableObject : SavableObject {
	
	public bool hasHacked;
	public Transform walkToHackPoint;
	public Transform camPoint;
    private int cyberBotsKilled;
    public int requiredCyberBotsKilled = 3;
    public GameObject myGameObjects;

    void CyberBotKilled() {
        cyberBotsKilled++;
        // The test is equality, so success runs once, on exactly the third kill with the default.
        // Further kills pass the count and never match again, and a required count of 0 or less is
        // never reached.
        if(cyberBotsKilled == requiredCyberBotsKilled) {
            HackSuccessful();
        }
    }
    void HackSuccessful() {
        hasHacked = true;
        Ascii.instance.LocalHackWasSuccessful();
        HackSuccessfulOnInheretedObject();
    }

    public virtual void HackSuccessfulOnInheretedObject() {
        //called when the hack is succsesfull.  should only be called once (per object).
    }

    public void OnPlayerExitHack() {
        // called when the play exits the hack screen
        if(hasHacked) {
            WiFiAcessAfterHackComplete();
        }
    }

	void WiFi () {
		if( !hasHacked ) {
			StartCoroutine( Samus.instance.WalkToTargetAndCallBack( walkToHackPoint.position , 0.2f , true , this , "ArivedAtHackPoint" , null , null , true ) );
		} else {
			WiFiAcessAfterHackComplete();
		}
	}

    private IEnumerator ArivedAtHackPoint() {
        transform.parent = null;
        Samus.instance.anim.Play("UseWiFi");
        // The hack pose is held at its midpoint while the hack screen opens and three seconds
        // pass. The animation then resumes, and control returns once it ends.
        while(Samus.instance.anim["UseWiFi"].normalizedTime < 0.5f) {
            yield return null;
        }
        Samus.instance.anim["UseWiFi"].speed = 0f;
        yield return new WaitForSeconds(0.2f);
        Ascii.instance.Enable(this , myGameObjects);
        yield return new WaitForSeconds(3f);
        if( camPoint )
            Samus.instance.CameraTriggerEntered( camPoint.position , false, false, true );
        Samus.instance.anim["UseWiFi"].speed = 1;
        while(Samus.instance.anim.IsPlaying("UseWiFi")) {
            yield return null;
        }
        Samus.instance.transferToNIS = false;

        Samus.state = Samus.State.Idle;
        Debug.Log("This did all happen actually");
    }

    /// <summary>
    /// The default only hands control back to the player. Subclasses override it for what a
    /// completed hack unlocks.
    /// </summary>
    public virtual void WiFiAcessAfterHackComplete() {
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
    }

    public virtual void OnExitWiFi() {
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
    }
}
