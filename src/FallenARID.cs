/*
 * Handles taking the power cell from the fallen robot. Talk, or the Used message, walks the player
 * over. PlayerArived then holds a crouch and starts the "Power Core" conversation with this
 * object. DialogueEnd finishes the crouch, fades the robot's face glow, adds the Power Cell item
 * and saves. On load the item is given back and the glow dimmed before the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class FallenARID : SavableObject {
	public Texture2D powerCell;
	public bool cheat;
	public Material botMaterial;
	public CrucifiedBob arid;

	void Talk(){
		StartCoroutine( Samus.instance.WalkToTargetAndCallBack( transform.position, -1f , false , this , "PlayerArived" , null , null , false ) );
    }
    
	void Awake () {
		if(cheat){
			Debug.LogWarning("Cheat called from fallen arid");
			Inventory.inventory.Add( new Item( "Power Cell" , Strings.ARIDPowerCell , "PowerCell" , powerCell ) );
		}
	}
	IEnumerator PlayerArived(){
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);

        Samus.instance.anim.CrossFade("PickUpCrouch");
        // The crouch runs to its midpoint, and speed 0 then holds it for the whole conversation.
        // DialogueEnd sets the speed back to 1 to finish it.
        while(Samus.instance.anim["PickUpCrouch"].normalizedTime < 0.5f) {
            yield return null;
        }
        Samus.instance.anim["PickUpCrouch"].speed = 0;

        DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName( "Power Core" ) , this );
		
	}
	IEnumerator DialogueEnd(){

		Destroy(GetComponent<DataPoint>());

        Samus.instance.anim["PickUpCrouch"].speed = 1;
        // Not awaited, so the glow fade and the rest of the crouch run at the same time.
        StartCoroutine(FadeOutScreen());
        yield return new WaitForSeconds(0.2f);
        
        AudioWrapper.PostEvent("Player_Crouch", Samus.instance.gameObject);
        while (Samus.instance.anim.IsPlaying("PickUpCrouch")) {
            yield return null;
        }
        
        // Registers for saving before the item is added and the game is saved.
        SaveManager.AddGameObjectToSaveList(gameObject);
		Inventory.inventory.Add( new Item( "Power Cell" , Strings.ARIDPowerCell , "PowerCell" , powerCell ) );


		Samus.instance.anim.Play("Idle");
		Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;
		OnScreenMessages.ShowText(Strings.removedHisCell);
        SaveManager.Save();
    }

	void WiFi(){
	}

	void Used(){
		Talk();
	}
	IEnumerator FadeOutScreen(){
		AudioWrapper.PostEvent( "Area1_FallenARIDRemovedPowerCell" , this.gameObject );
		if( AudioWrapper.notUsingWwise ) {
			audio.Play();
		}
		// The glow goes from 1 to 0 at 1 per second, about one second in all.
		float f = 1;
		while( f != 0 ) {
			f = Mathf.MoveTowards(f , 0 , Time.deltaTime);
			botMaterial.SetFloat("_FaceGlowIntensity" , f);
            yield return null;
		}
		if( AudioWrapper.notUsingWwise ) {
			while(audio.isPlaying){
				yield return null;
			}
		}
    }


	public override void SaveManager_Load ()
	{
		StartCoroutine(Load());
	}
	IEnumerator Load(){
		Inventory.inventory.Add( new Item( "Power Cell" , Strings.ARIDPowerCell , "PowerCell" , powerCell ) );
		yield return null;
		// Zeroes the glow on the material before destruction, matching the state DialogueEnd
		// leaves.
		botMaterial.SetFloat("_FaceGlowIntensity" , 0f);
		Destroy(gameObject);
	}
}
