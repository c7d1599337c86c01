/*
 * Lets the player put flowers in a vase. Interact shows the flowers halfway through PickUp,
 * removes Flowers from the inventory, sets hasFlowers and switches the DataPoint to Override;
 * SaveManager_Load reapplies that same state.
 */
using UnityEngine;
using System.Collections;

public class FlowerVase : InteractiveObject
{
    public GameObject flowers;
    /// <summary>
    /// Static, so every vase shares it; this class only ever sets it to true.
    /// </summary>
    public static bool hasFlowers = false;
    DataPoint dp;

    void Start ()
    {
        dp = GetComponent<DataPoint>();
    }

    public override IEnumerator Interact ()
    {
        Samus.instance.anim.Play("PickUp");

        while(Samus.instance.anim["PickUp"].normalizedTime < 0.5f)
        {
            yield return null;
        }

        flowers.SetActive(true);
        AudioWrapper.PostEvent("E2_2_UseFlowers", gameObject);
        dp.ChangeText(Strings.lvl2KitchenVaseFlowers);
        Inventory.Remove("Flowers");
        hasFlowers = true;
        dp.type = DataPoint.Type.Override;
        yield return null;

        // Saved one frame after the state changes.
        SaveManager.AddGameObjectToSaveList(gameObject);
    }

    public override void SaveManager_Load()
    {
        // Fetches dp here instead of relying on Start having run.
        dp = GetComponent<DataPoint>();
        dp.bypassLoc = true;
        flowers.SetActive(true);
        dp.ChangeText(Strings.lvl2KitchenVaseFlowers);
        hasFlowers = true;
        dp.type = DataPoint.Type.Override;
    }

    void Talk ()
    {
        OnScreenMessages.ShowText(Strings.iCant);
    }

    void Used ()
    {
        OnScreenMessages.ShowText(Strings.iShouldLeaveThem);
    }

    void WiFi ()
    {
        OnScreenMessages.ShowText(Strings.iCantInterface);
    }
}
