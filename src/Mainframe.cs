/*
 * Interacting plugs a board into the mainframe. After a turn and two seconds of fiddling, it
 * powers the screen and lights, switches the avatar data point to Override with new text and
 * removes the item. Two seconds later the avatar talks and the hackable point appears, and three
 * seconds after that the object destroys itself. SaveManager_Load applies the same end state at
 * once.
 */
using UnityEngine;
using System.Collections;

public class Mainframe : InteractiveObject {
	public static bool hacked = false;
	
	public LightFlickerer lightFlicker;
	public Renderer compScreen;
	public AnimationClip fiddleWithTruck;
	public DataPoint avatarDP;
	
	public GameObject hackableDP;
	
	
	void Start () {
		compScreen.enabled = false;
		}
	
	public override IEnumerator Interact () {
		
		SaveManager.AddGameObjectToSaveList(gameObject);
		
		string animName = "TurnCW90";
		if(!Samus.facingLeft){
			animName = "TurnCCW90";
			}
		Samus.instance.anim.Play(animName);
		
		while(Samus.instance.anim.IsPlaying(animName))
			yield return null;
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0,0,0);
		Samus.instance.anim.AddClip(fiddleWithTruck, "fiddleWithTruck");
		Samus.instance.anim.Play("fiddleWithTruck");

		AudioWrapper.PostEvent("E2_4_CircutboardInsert", gameObject);
		
		yield return new WaitForSeconds(2);
		// SendMessage calls SetCamPoint by name on the avatar's object.
		avatarDP.gameObject.SendMessage("SetCamPoint");
		AudioWrapper.PostEvent("E2_4_CircutboardPlugin", gameObject);
		MainframeAIFlickerer.instance.Enable();
		compScreen.enabled = true;
		if(lightFlicker)
			lightFlicker.SetToFullBright();
		avatarDP.type = DataPoint.Type.Override;
		avatarDP.ChangeText(Strings.labsMainframeAvatarDPText2);
		Inventory.Remove(this.matchingUID);
		
		yield return new WaitForSeconds(2);
		avatarDP.gameObject.SendMessage("Talk");
		hackableDP.SetActive(true);
		
		yield return new WaitForSeconds(3);
		Samus.instance.anim.RemoveClip("fiddleWithTruck");
		Destroy(this.gameObject);
		}
		
	/// <summary>
	/// Used and Talk both answer with the same refusal and WiFi does nothing, so only Interact
	/// changes state.
	/// </summary>
	void Used(){
		OnScreenMessages.ShowText(Strings.iCant);
		}
	
	void WiFi(){}
	
	void Talk(){
		OnScreenMessages.ShowText(Strings.iCant);
		}
		
	public override void SaveManager_Load () {
		MainframeAIFlickerer.instance.Enable();
		compScreen.enabled = true;
		lightFlicker.SetToFullBright();
		avatarDP.type = DataPoint.Type.Override;
		avatarDP.ChangeText(Strings.labsMainframeAvatarDPText2);
		Destroy(this.gameObject);
		}
	
	}
