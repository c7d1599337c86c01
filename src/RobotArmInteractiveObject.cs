/*
 * Scripts pulling a robot arm off with the wrench and storing it in the inventory. Interact spends
 * the Wrench, plays PickUpRobotArm and posts unscrew, yank and stash sounds at set delays, playing
 * matching AudioClips in the non-event audio mode. It then reparents the arm into the hand,
 * registers it for saving and runs PickUp, which adds the RobotArm item, destroys the arm and
 * saves. SaveManager_Load restores the item unless HasUsedRobotArm is recorded.
 */
using UnityEngine;
using System.Collections;

/*			NOTES

pull off arm
  |
  responds to inspector


*/

public class RobotArmInteractiveObject : InteractiveObject
{
	//inspctor set
    public	Transform	hand;
    public AudioClip unscrewSound;
    public AudioClip yankSound;
    public AudioClip putAwaySound;

    public Texture2D inventoryImage;
    public bool cheat;

	
	public override IEnumerator	Interact()
	{
		activated = true;
        Inventory.Remove("Wrench");

	    Samus.instance.anim.Play("PickUpRobotArm");
	    
        OnScreenMessages.ShowText(Strings.IllLoostenThisUp);

	    yield return new WaitForSeconds(.5f);
	    AudioWrapper.PostEvent("Area1_RobotArmUnscrew", this.gameObject);
        if (AudioWrapper.notUsingWwise)
	    {
	        audio.clip = unscrewSound;
	        audio.volume = .5f;
	        audio.Play();
	    }

        // Together with the 0.5 s wait above, the yank lands about 3.2 s into the clip.
        yield return new WaitForSeconds(2.7f);
	    AudioWrapper.PostEvent("Area1_RobotArmYank", this.gameObject);
        if (AudioWrapper.notUsingWwise)
	    {
	        audio.clip = yankSound;
	        audio.volume = 1;
	        audio.Play();
	    }
	    transform.parent = hand;
	    // Setting the local position after parenting places the arm at a fixed offset within hand.
	    transform.localPosition = new Vector3(-0.009836103f, 0.03113494f, 0.1908133f);
	    SaveManager.AddGameObjectToSaveList(this.gameObject);
	    yield return new WaitForSeconds(.8f);

	    while ( Samus.instance.anim.IsPlaying("PickUpRobotArm") )
	        yield return null;
        AudioWrapper.PostEvent("Area1_RobotArmStash", this.gameObject);
        if (AudioWrapper.notUsingWwise)
	    {
	        audio.clip = putAwaySound;
	        audio.Play();
	    }

        // The loop above already waited out the clip, so PickUp's own wait ends at once.
        StartCoroutine(PickUp());

	    yield return new WaitForSeconds(.1f);
	}

    void Used()
    {
        OnScreenMessages.ShowText(Strings.itsStillAttached);
    }
    
    public IEnumerator	PickUp()
	{
		while (Samus.instance.anim.IsPlaying("PickUpRobotArm"))
			yield return null;
        Inventory.inventory.Add(new Item("RobotArm", Strings.GetLocTextWithKey("Level1_RobotArm_PickUp"), "RobotArm", inventoryImage));
		OnScreenMessages.ShowText(Strings.GetLocTextWithKey("Level1_RobotArm_PickUp_Grab"));
		// Destroy takes effect at the end of the frame, so the lines below still run.
		Destroy(gameObject);
		
		Samus.state = Samus.State.Idle;
		Samus.instance.anim.CrossFade("Idle");

		SaveManager.Save();
	}

    void Start()
    {
        if (this.cheat)
        {
            Inventory.inventory.Add(new Item("RobotArm", Strings.GetLocTextWithKey("Level1_RobotArm_PickUp"), "RobotArm", inventoryImage));
            Debug.LogWarning("Cheat called from robot arm");
        }
    }

    public override void SaveManager_Load()
	{
		if (!SaveManager.LoadHasUsedItem("HasUsedRobotArm"))
		{
            Inventory.inventory.Add(new Item("RobotArm", Strings.GetLocTextWithKey("Level1_RobotArm_PickUp"), "RobotArm", inventoryImage));
		}
		Destroy(gameObject);
	}
	

}
