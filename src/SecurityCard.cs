/*
 * Scripts using the robot arm to grab a security card: the arm item is spent, the card item is
 * added and an elevator point is switched on. Interact puts Samus in the NIS state, snaps the
 * character in front of the card and shows the hand while UseRobotArm plays. It parents the card
 * to the hand, then hides both, registers for saving and activates elevatorPoint. SaveManager_Load
 * grants the card and the elevator directly.
 */
using UnityEngine;
using System.Collections;

public class SecurityCard : InteractiveObject
{
//	Inspector set
	public GameObject elevatorPoint;
	public Transform standLocation;
    public Transform hand;
    public MeshRenderer card;
    public Texture2D inventoryImage;
    public bool cheat;

    public void Start()
    {
        if (cheat)
        {
            Debug.LogWarning("Cheat called from security card");
            Inventory.inventory.Add( new Item(string.Empty, Strings.GetLocTextWithKey("Level1_SecurityCard_PickUp"), "SecurityCardMap1", inventoryImage) );
        }
    }

	public override IEnumerator Interact()
	{
		Samus.state = Samus.State.NIS;

        Samus.instance.currentSpeed = 0;
        // Only x comes from standLocation; y is kept and z is forced to 0.
        Samus.instance.transform.position = new Vector3(standLocation.position.x, Samus.instance.transform.position.y, 0);
		Inventory.Remove("RobotArm");
		Samus.instance.anim.Play("UseRobotArm");
		
        yield return new WaitForSeconds(.1f);
		hand.renderer.enabled = true;

		yield return new WaitForSeconds(.3f);
	    AudioWrapper.PostEvent("Area1_RobotArmPickUpSecurityCard", this.gameObject);
        if (AudioWrapper.notUsingWwise)
	        this.audio.Play();
	        
	    yield return new WaitForSeconds(.9f);
		// The card attaches 1.3 s into the sequence and is hidden 2 s later.
		transform.parent = hand;
        Inventory.inventory.Add( new Item(string.Empty, Strings.GetLocTextWithKey("Level1_SecurityCard_PickUp"), "SecurityCardMap1", inventoryImage) );
		OnScreenMessages.ShowText( Strings.GetLocTextWithKey("Level1_SecurityCard_PickUp_Grab") );
        yield return new WaitForSeconds(2.0f);
		hand.renderer.enabled = false;
		card.enabled = false;
		while ( Samus.instance.anim.IsPlaying("UseRobotArm") )
			yield return null;
			
		SaveManager.AddGameObjectToSaveList(this.gameObject);
		Samus.instance.currentSpeed = 0;
		elevatorPoint.SetActive(true);
		Destroy(GetComponent<DataPoint>());
	}
	
	public override void SaveManager_Load()
	{
		// The card is added with no check of used-item flags, unlike PickupObject.
		Inventory.inventory.Add( new Item(string.Empty, Strings.GetLocTextWithKey("Level1_SecurityCard_PickUp"), "SecurityCardMap1", inventoryImage) );
		elevatorPoint.SetActive(true);
		Destroy(gameObject);
	}
}
