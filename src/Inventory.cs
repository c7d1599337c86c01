using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The items carried, the item chosen for use, the logs read and the meaningful moments found.
/// </summary>
public static class Inventory
{
    public static List<Item> inventory = new List<Item>();

    /// <summary>
    /// Set by the data point menu before AttemptUseWithObject reads it.
    /// </summary>
    public static Item selectedItem;

    public static List<LogPickup> viewedLogs = new List<LogPickup>();

    public static Dictionary<int, MeaningfulMoment> meaningfulMoments = new Dictionary<int, MeaningfulMoment>();

    /// <summary>
    /// Uses up the item with this uid. It is recorded as used, so that loading the save does not
    /// give it back (SaveManager.LoadHasUsedItem).
    /// </summary>
    public static void Remove(string uid)
    {
        int index = inventory.FindIndex(item => item.uid == uid);
        if (index >= 0)
        {
            inventory.RemoveAt(index);
        }
        SaveManager.SetInt("HasUsed" + uid, 1);
    }

    public static void Clear()
    {
        inventory.Clear();
        selectedItem = null;
    }
}
