/*
 * Gives the player a Fish Guts item by cutting a fish, and keeps that item across reloads unless
 * the save records it as used.
 */
using System.Collections;
using UnityEngine;


[System.Serializable]
public class DeadFish : InteractiveObject {

    public Texture2D fishGuts;
    public AnimationClip cutAnim;
    [Header("If true, Samus starts with this in inventory.")]
    public bool cheat;
    /// <summary>
    /// With cheat set, the item is added at scene start without cutting the fish.
    /// </summary>
    void Start() {
        if (cheat) {
            Debug.LogWarning("Cheat called from fish guts");
            Inventory.inventory.Add(new Item("Fish Guts",Strings.FishGuts,"FishGuts",fishGuts));
        }
    }

    public override IEnumerator Interact() {
        Samus.instance.anim.AddClip(cutAnim, "CutAnim"); //add anim
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        Samus.instance.anim.Play("CutAnim");
        // The item is granted and the save entry recorded 0.8 seconds into the cut clip; the
        // message waits until the clip ends.
        yield return new WaitForSeconds(0.8f);
        AudioWrapper.PostEvent("E2_5_UseKnifeOnFish", Samus.instance.gameObject);
        Inventory.inventory.Add(new Item("Fish Guts",Strings.FishGuts,"FishGuts",fishGuts));
        SaveManager.AddGameObjectToSaveList(gameObject);
        while (Samus.instance.anim.IsPlaying("CutAnim")) {
            yield return null;
        }
        OnScreenMessages.ShowText(Strings.fishGutsNotEnough);
    }

    /// <summary>
    /// On reload the fish is always removed. The item is added back unless the save says it was
    /// already used.
    /// </summary>
    public override void SaveManager_Load() {
        if (!SaveManager.LoadHasUsedItem("HasUsedFishGuts")){
            Inventory.inventory.Add(new Item("Fish Guts", Strings.FishGuts, "FishGuts", fishGuts));
        }
        Destroy(gameObject);
    }
}
