/*
 * Panel interaction: WiFi and Used both walk the player to the panel and play a button press. When
 * a conversation ends, player control returns, and if AccessGranted was called earlier, the metal
 * door raises and the elevator data point activates.
 */
using UnityEngine;
using System.Collections;

public class Level2ElevatorPanel : MonoBehaviour {
    public Animation metalDoor;
	public GameObject Elevator2DataPoint;
    /// <summary>
    /// Never cleared, so once access is granted, every later DialogueEnd raises the door again.
    /// </summary>
    bool hasAccess;

    void WiFi() {
        Talk();
    }

    void Used() {
        Talk();
    }

    void Talk() {
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(
			transform.position,-0.8f,false,this,"PlayerArivedAtInteractiveObject"));
    }

    IEnumerator PlayerArivedAtInteractiveObject() {
        yield return new WaitForSeconds(0.2f);
        Samus.instance.anim.Play("PushButton");
        AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);
        
        yield return new WaitForSeconds(2f);

    }

    void DialogueEnd() {
        Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;

        if(hasAccess) {
            metalDoor.Play("raise");
            Elevator2DataPoint.SetActive(true);
        }
    }

    void AccessGranted() {
        hasAccess = true;
    }
}
