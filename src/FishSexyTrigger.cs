/*
 * On entry, records itself in the save, tells the linked fish and, two seconds later, shows a
 * message and removes itself. On reload it repeats the fish call, if a fish is assigned, and
 * removes itself.
 */
using System.Collections;
using UnityEngine;

public class FishSexyTrigger : SavableObject {
    public LoverFish fish;
    void TriggerEntered() {
        SaveManager.AddGameObjectToSaveList(gameObject);
        fish.TriggerEntered();
        StartCoroutine(WaitAndMentionFish());
    }

    IEnumerator WaitAndMentionFish() {
        yield return new WaitForSeconds(2f);
        OnScreenMessages.ShowText(Strings.fishLovesMe);
        Destroy(gameObject);
    }
	
	public override void SaveManager_Load() {
        if (fish) {
            fish.TriggerEntered();
        }
        Destroy(gameObject);
    }
}
