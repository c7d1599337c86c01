/*
 * Enables one set of objects, destroys another and then destroys itself. DoThatShit also adds this
 * object to the save list, so SaveManager_Load repeats the same swap when a save is loaded.
 */
using UnityEngine;

public class CrossVisibilityTrigger : SavableObject
{
    public GameObject[] stuffToDisable;
    public GameObject[] stuffToEnable;

    bool playerHasSeenMe;
    float timeIWentInvisible;
    bool coroutineRunning;

    public void DoThatShit()
    {
        SaveManager.AddGameObjectToSaveList(gameObject);

        // Null entries are skipped in both loops, so empty or already destroyed slots in either
        // array do no harm.
        foreach(GameObject g in stuffToEnable)
        {
            if(g)
            {
                g.SetActive(true);
            }
        }
        foreach(GameObject g in stuffToDisable)
        {
            if(g)
            {
                Destroy(g);
            }
        }

        if(gameObject)
        {
            Destroy(gameObject);
        }
    }

    public override void SaveManager_Load()
    {
        foreach (GameObject g in stuffToEnable)
        {
            if (g)
            {
                g.SetActive(true);
            }
        }
        foreach (GameObject g in stuffToDisable)
        {
            if (g)
            {
                Destroy(g);
            }
        }

        Destroy(gameObject);
    }
}
