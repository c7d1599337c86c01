/*
 * Opens the lab computer conversation, either straight away through WiFi or through Used after the
 * player walks up and presses a button. ComputerConversationEnd is passed as the closing callback
 * and returns the player to Idle.
 */
using UnityEngine;
using System.Collections;

public class LabComputer : MonoBehaviour
{
    public Texture2D bgImage;
    ComputerCovo_Lab convo;

    void Start ()
    {
        // The conversation object is built once in Start and reused each time the interface opens.
        convo = new ComputerCovo_Lab();
    }

    void Talk ()
    {
        OnScreenMessages.ShowText(Strings.iCant);
    }

    void WiFi ()
    {
        DialogueSystem.main.EnableForComputerInterface(convo, this, ComputerConversationEnd, bgImage);
    }

    void Used ()
    {
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.6f, false, this, "PlayerArivedAtInteractiveObject", null, null, false));
    }

    IEnumerator PlayerArivedAtInteractiveObject ()
    {
        yield return new WaitForSeconds(0.2f);
        Samus.instance.anim.Play("PushButton");
        AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);

        // The interface opens at half of PushButton, after the 0.2 s delay.
        while(Samus.instance.anim["PushButton"].normalizedTime < 0.5f)
        {
            yield return null;
        }

        DialogueSystem.main.EnableForComputerInterface(convo, this, ComputerConversationEnd, bgImage);
    }

    void ComputerConversationEnd ()
    {
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
    }
}
