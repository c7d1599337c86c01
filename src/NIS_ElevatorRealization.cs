/*
 * When the trigger is entered, it waits a second, runs the "Reprimand 1_1" dialogue, plays a
 * glitch effect and then runs "Reprimand 1_2". Each dialogue's end callback starts the next step.
 * The last step returns Samus to Idle, saves, and destroys this component one second later.
 */
using System.Collections;
using UnityEngine;

public class NIS_ElevatorRealization : MonoBehaviour
{
    void TriggerEntered()
    {
        StartCoroutine(PlaySequence());
    }

    public IEnumerator PlaySequence()
    {
        yield return new WaitForSeconds(1f); // Transition to NIS
        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Reprimand 1_1"), this, DialogueEnd1);
    }

    void DialogueEnd1()
    {
        enabled = true;
        StartCoroutine(MidDialogue());
    }

    IEnumerator MidDialogue()
    {

        GlitchScreenEffect.instance.PlayGlitchEvent();
        yield return new WaitForSeconds(1f);
        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Reprimand 1_2"), this, DialogueEnd);
    }

    void DialogueEnd()
    {
        StartCoroutine(EndCoroutine());
    }


    IEnumerator EndCoroutine()
    {
        // Releases the control that the dialogue sequence held before saving.
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
        SaveManager.Save();
        yield return new WaitForSeconds(1f);
        Destroy(this);
    }
}
