/*
 * Pickup for a head: Used walks the player to it, and Interact plays a crouching pickup, adds the
 * item, destroys the head, optionally enables the enemy spawner, registers for save and destroys
 * the parent object. WiFi and Talk only show text. On load, the item is re-added unless its use
 * was saved, the spawner is enabled and the parent is destroyed.
 */
using UnityEngine;
using System.Collections;

public class RottenHead : InteractiveObject {

    public Texture2D inventoryImage;
    public GameObject head;
    public bool cheat;
    public GameObject enemySpawner;

	// Use this for initialization
	void Start () {
        // The cheat adds the item only; it does not destroy the head or register for save.
        if(cheat) {
            Debug.LogWarning("Cheat called on head pickup");
            ForcePickup();
        }
	}

    public void ForcePickup() {
        Inventory.inventory.Add(new Item("Rotten head", Strings.corpseHead, "PanWithHead", inventoryImage));
    }

    public void Used() {
        StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position,minDistance,doubleSided,this,"PlayerArivedAtInteractiveObject",null,null,lockOrientationOnArival));
    }

    public void WiFi() {
        OnScreenMessages.ShowText(Strings.corpseHeadNoNeuralImplants);
    }

    public void Talk() {
        OnScreenMessages.ShowText(Strings.corpseHeadWonTalkBack);
    }

    public override IEnumerator Interact() {
        AudioWrapper.PostEvent("Player_Crouch",Samus.instance.gameObject);
        Samus.instance.anim.CrossFade("PickUpCrouch");
        // The pickup sound waits until half the crouch animation has played, and the second crouch
        // sound waits until 0.72.
        while(Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.5f) { yield return null; }
        AudioWrapper.PostEvent("E2_2_CorpseHeadPickup",gameObject);
        Inventory.inventory.Add(new Item("Rotten head", Strings.corpseHead, "PanWithHead", inventoryImage));
        OnScreenMessages.ShowText(Strings.stillMeatLeft);
        Destroy(head);
        if(enemySpawner) {
            enemySpawner.SetActive(true);
        }
        // Registered before the animation ends, so a save taken during the rest of the pickup
        // already counts it.
        SaveManager.AddGameObjectToSaveList(gameObject);
        while(Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.72f) { yield return null; }
        AudioWrapper.PostEvent("Player_Crouch",Samus.instance.gameObject);
        while(Samus.instance.anim.IsPlaying("PickUpCrouch")) { yield return null; }
        Samus.state = Samus.State.Idle;
        Samus.instance.anim.CrossFade("Idle");

        // Destroying the parent removes this object along with it.
        Destroy(transform.parent.gameObject);
    }

    public override void SaveManager_Load() {
        // Skips the item once "HasUsedPanWithHead" is recorded, so a loaded game does not hand
        // back a head that was already used.
        if(!SaveManager.LoadHasUsedItem("HasUsedPanWithHead")) {
            Inventory.inventory.Add(new Item("Rotten head", Strings.corpseHead, "PanWithHead", inventoryImage));
        }
        if(enemySpawner) {
            enemySpawner.SetActive(true);
        }

        Destroy(transform.parent.gameObject);
    }
}
