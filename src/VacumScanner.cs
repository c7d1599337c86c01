/*
 * Lets the player put a shoe cover on the scanner and take it off again, moving the cover between
 * the inventory and the scene. Start copies the cover pickup's name, description, uid and image so
 * the item can be rebuilt later. Interact installs the cover and Used walks over to remove it, and
 * each saves a CoverInstalled or CoverNotInstalled key that SaveManager_Load replays. The static
 * covered flag holds the current state.
 */
using UnityEngine;
using System.Collections;

public class VacumScanner : InteractiveObject
{
    public GameObject coverObject;

    public PickupObject shoeCoverPickup;

    string thisName;
    string description;
    string uid;
    Texture2D inventoryImage;

    public static bool covered = false;

    void Start()
    {
        // Copied at start so the cover item can be recreated even after the pickup itself is gone.
        thisName = shoeCoverPickup.name;
        description = shoeCoverPickup.description;
        uid = shoeCoverPickup.uid;
        inventoryImage = shoeCoverPickup.inventoryImage;
    }

    public override IEnumerator Interact()
    {
        AudioWrapper.PostEvent("E2_2_VacumPlaceCover", gameObject);
        Samus.instance.anim.Play("PickUpHigh");
        // The cover appears 30% into the reach clip, and the coroutine then waits for the clip to
        // end.
        while(Samus.instance.anim["PickUpHigh"].normalizedTime < 0.3f)
        {
            yield return null;
        }

        coverObject.SetActive(true);
        covered = true;
        Inventory.Remove(uid);

        SaveManager.AddGameObjectToSaveList(gameObject, "CoverInstalled");

        while (Samus.instance.anim.IsPlaying("PickUpHigh"))
        {
            yield return null;
        }
    }

    public void Used()
    {
        // With no cover fitted, use shows a refusal. Otherwise Samus walks over and
        // PlayerArivedToPickUpCover runs by name.
        if(!covered)
        {
            OnScreenMessages.ShowText(Strings.iCant);
        }
        else
        {
            StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, minDistance, doubleSided, this, "PlayerArivedToPickUpCover", null, null, false));
        }
    }

    public void WiFi()
    {
        OnScreenMessages.ShowText(Strings.iCantInterface);
    }

    public void Talk()
    {
        OnScreenMessages.ShowText(Strings.iCant);
    }

    IEnumerator PlayerArivedToPickUpCover()
    {
        AudioWrapper.PostEvent("E2_2_VacumRemoveCover", gameObject);
        Samus.instance.anim.Play("PickUpHigh");
        while (Samus.instance.anim["PickUpHigh"].normalizedTime < 0.3f)
        {
            yield return null;
        }

        covered = false;
        activated = false;
        coverObject.SetActive(false);

        // The item is rebuilt from the fields copied in Start.
        Inventory.inventory.Add(new Item(thisName, description, uid, inventoryImage));

        SaveManager.AddGameObjectToSaveList(gameObject, "CoverNotInstalled");

        while (Samus.instance.anim.IsPlaying("PickUpHigh"))
        {
            yield return null;
        }

        // Returns Samus to Idle once the removal clip has finished.
        Samus.state = Samus.State.Idle;
    }

    public override void SaveManager_Load(string arg)
    { 
        // covered starts false, and an unknown key leaves it false and logs an error.
        covered = false;
        if(arg == "CoverInstalled")
        {
            coverObject.SetActive(true);
            covered = true;
        }
        else if(arg == "CoverNotInstalled")
        {
            covered = false;
            // CoverNotInstalled puts the cover item back in the inventory and hides the model.
            Inventory.inventory.Add(new Item(thisName, description, uid, inventoryImage));
            coverObject.SetActive(false);
        }
        else
        {
            Debug.LogError("Vacum scanner recived load request with arg: " + arg);
        }
    }

    /// <summary>
    /// Uses the same branching as SaveManager_Load after a 0.1-second wait, and also removes the
    /// cover from the inventory when it is installed.
    /// </summary>
    IEnumerator LoadCoroutine(string arg)
    {
        yield return new WaitForSeconds(0.1f);

        if (arg == "CoverInstalled")
        {
            coverObject.SetActive(true);
            covered = true;
            Inventory.Remove(uid);
        }
        else if (arg == "CoverNotInstalled")
        {
            covered = false;
            Debug.Log("adding from vacum scanner");
            Inventory.inventory.Add(new Item(thisName, description, uid, inventoryImage));
            coverObject.SetActive(false);
        }
        else
        {
            Debug.LogError("Vacum scanner recived load request with arg: " + arg);
        }
    }
}
