/*
 * Starts the "Second Floor" conversation on trigger entry with the player moved into a cutscene.
 * DialogueEnd returns idle control and destroys the object, as SaveManager_Load also does.
 */
using UnityEngine;

public class AdminConvo_HowDidYouGetHere : SavableObject {

    public AdminConvo_HowDidYouGetHere() {
    }

    private void TriggerEntered() {
        SaveManager.AddGameObjectToSaveList(gameObject);

        Samus.instance.transferToNIS = true;
        DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName( "Second Floor" ), this);
    }

    private void DialogueEnd() {
		Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;
		Destroy(this.gameObject);
    }

    public override void SaveManager_Load() {
        Destroy(gameObject);
    }

}
