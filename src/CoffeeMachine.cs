/*
 * Swaps a broken jar in the inventory for a syrup-filled one when the machine is used, then
 * flickers the machine's material and light before removing the machine from the scene. Interact
 * runs the first half of the use animation and adds the object to the save list. It then swaps the
 * items, waits two seconds, shows a message, finishes the animation and starts the flicker without
 * waiting for it. On load the syrup jar is re-added unless the save reports it as used, and the
 * machine is removed at once.
 */
using UnityEngine;
using System.Collections;

public class CoffeeMachine : InteractiveObject 
{
    public Texture2D jarWithGoop;
    public bool cheat;
    public Material coffeeMaterial;
    public Light coffeeLight;
    public GameObject sparks;

    void Start()
    {
        // When cheat is set in the inspector, the jar is granted at startup and no broken jar is
        // taken away.
        if(cheat)
        {
            Debug.LogWarning("Cheat called from coffee machine");
            ForcePickup();
        }
    }

    public void ForcePickup()
    {
        Inventory.inventory.Add(new Item("GlassJarSyrup", Strings.JarSyrup, "SyrupJar", jarWithGoop));
    }

    public override IEnumerator Interact()
    {
        yield return StartCoroutine(TurnAndPlayUseAnimPart1());

        // Being on the save list makes a later load call SaveManager_Load, which restores the jar
        // and removes the machine.
        SaveManager.AddGameObjectToSaveList(gameObject);
        AudioWrapper.PostEvent("E2_4_Coffee", gameObject);

        Inventory.Remove("BrokenGlassJar");
        Inventory.inventory.Add(new Item("GlassJarSyrup", Strings.JarSyrup, "SyrupJar", jarWithGoop));

        yield return new WaitForSeconds(2);

        OnScreenMessages.ShowText(Strings.coffeeSecreted);

        yield return StartCoroutine(TurnAndPlayUseAnimPart2());

        // Not awaited, so Interact returns once the second animation half ends while the flicker
        // runs on and then destroys this object.
        StartCoroutine(ShortCoffeeMachine());
    }

    /// <summary>
    /// Toggles _Modulator between 0 and 0.2 and the light off and on three times over 0.25 seconds
    /// (0.03+0.1+0.03+0.03+0.03+0.03), ending dark, then destroys the machine.
    /// </summary>
    IEnumerator ShortCoffeeMachine()
    {
        sparks.SetActive(true);
        coffeeMaterial.SetFloat("_Modulator", 0);
        coffeeLight.enabled = false;
        yield return new WaitForSeconds(0.03f);
        coffeeMaterial.SetFloat("_Modulator", 0.2f);
        coffeeLight.enabled = true;
        yield return new WaitForSeconds(0.1f);
        coffeeMaterial.SetFloat("_Modulator", 0);
        coffeeLight.enabled = false;

        yield return new WaitForSeconds(0.03f);
        coffeeMaterial.SetFloat("_Modulator", 0.2f);
        coffeeLight.enabled = true;
        yield return new WaitForSeconds(0.03f);
        coffeeMaterial.SetFloat("_Modulator", 0);
        coffeeLight.enabled = false;

        yield return new WaitForSeconds(0.03f);
        coffeeMaterial.SetFloat("_Modulator", 0.2f);
        coffeeLight.enabled = true;
        yield return new WaitForSeconds(0.03f);
        coffeeMaterial.SetFloat("_Modulator", 0);
        coffeeLight.enabled = false;

        Destroy(gameObject);
    }

    public override void SaveManager_Load()
    {
        // Re-adding the jar only when HasUsedSyrupJar is not recorded keeps a spent jar from
        // coming back on reload.
        if (!SaveManager.LoadHasUsedItem("HasUsedSyrupJar"))
        {
            Inventory.inventory.Add(new Item("GlassJarSyrup", Strings.JarSyrup, "SyrupJar", jarWithGoop));
        }
        coffeeMaterial.SetFloat("_Modulator", 0);
        Destroy(coffeeLight);
        Destroy(gameObject);
    }
}
