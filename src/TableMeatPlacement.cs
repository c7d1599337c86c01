/*
 * Places the carried head on the table: it consumes PanWithHead, shows the placed object, sets the
 * static meatPlaced flag and saves. On load the placed state is restored and the interaction point
 * is removed.
 */
using UnityEngine;
using System.Collections;

public class TableMeatPlacement : InteractiveObject
{
    public GameObject placedMeat;
    /// <summary>
    /// Static, so other scripts read it without a reference, and nothing here resets it.
    /// </summary>
    public static bool meatPlaced = false;

    public override IEnumerator Interact()
    {
        yield return StartCoroutine(TurnAndPlayUseAnimPart1());

        placedMeat.SetActive(true);
        AudioWrapper.PostEvent("E2_2_HeadPlacement", placedMeat);

        meatPlaced = true;

        Inventory.Remove("PanWithHead");

        SaveManager.AddGameObjectToSaveList(gameObject);

        yield return StartCoroutine(TurnAndPlayUseAnimPart2());
    }

    public override void SaveManager_Load()
    {
        placedMeat.SetActive(true);
        meatPlaced = true;
        Destroy(gameObject);
    }
}
