/*
 * Plays a one-time welcome conversation: TriggerEntered moves the camera, waits for the player
 * state to become NIS, starts the Meet Woodens dialogue and saves. DialogueEnd hands control back.
 */
using UnityEngine;
using System.Collections;

public class FamilyWelcome : SavableObject
{
    public Transform camPoint;

    IEnumerator TriggerEntered ()
    {
        Samus.instance.transferToNIS = true;
        Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);

        while(Samus.state != Samus.State.NIS)
        {
            yield return null;
        }

        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Meet Woodens"), this);
        SaveManager.AddGameObjectToSaveList(gameObject);
    }

    void DialogueEnd ()
    {
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
        Samus.instance.CameraTriggerExited();
    }

    public override void SaveManager_Load()
    {
        // On load the camera point and this trigger are both destroyed, so the scene cannot
        // replay.
        Destroy(camPoint.gameObject);
        Destroy(gameObject);
    }
}
