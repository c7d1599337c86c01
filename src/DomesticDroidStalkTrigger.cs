/*
 * Wakes a hidden domestic droid into its stalk-fall behaviour and registers callbacks on its
 * EnemyDomesticDroid component. Its death records this object in the save list and destroys
 * everything under parent, and when destroyStuffOnKick is set, a kick destroys each object in
 * stuffToDestroy. When a save is loaded, SaveManager_Load destroys parent at once.
 */
using UnityEngine;
using System.Collections;

public class DomesticDroidStalkTrigger : SavableObject {

    public GameObject droid;
    public GameObject parent;
    public bool destroyStuffOnKick;
    public GameObject[] stuffToDestroy;
	
	private IEnumerator TriggerEntered () 
	{
        droid.SetActive(true);
        droid.BroadcastMessage("Init_StalkFall");

        droid.GetComponentInChildren<EnemyDomesticDroid>().DeathDelegate = DestroyEverything;

        if (destroyStuffOnKick)
        {
            droid.GetComponentInChildren<EnemyDomesticDroid>().OnKickDelegate = DestroyStuffOnKick;
        }

        yield return null;
	}

    void DestroyEverything()
    {
        SaveManager.AddGameObjectToSaveList(gameObject);
        Destroy(parent);
    }

    private void DestroyStuffOnKick()
    {
        foreach (GameObject g in stuffToDestroy)
        {
            Destroy(g);
        }
    }

    public override void SaveManager_Load()
    {
        Destroy(parent);
    }
}
