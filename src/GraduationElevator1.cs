/*
 * Extends the ride into the domestic area. Used activates domesticStuff before the walk, and
 * EndEvent plays arrival music and the Domestication conversation. DialogueEnd then saves the
 * opening area, starts the bats, returns the player to idle facing -90, and destroys stuffToDelete
 * and this elevator.
 */
using UnityEngine;

public class GraduationElevator1 : GraduationElevator
{
	public GameObject openingAreaArt;
	public GameObject openingAreaGameplay;
	
	public GameObject bats;
	public GameObject openingAreaSaveObject;
	
	public GameObject[] domesticStuff;
	public GameObject[] stuffToDelete;
	
	public GameObject musicObj;
	
	public override void Used()
	{
		foreach (GameObject go in domesticStuff)
		{
			go.SetActive (true);
		}
		
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position,.3f,false,this,"ArivedAtElevator"));
	}
	
	/// <summary>
	/// Replaces the base reset, so the idle state is only set later in DialogueEnd.
	/// </summary>
	public override void EndEvent()
	{
		AudioWrapper.PostEvent("Area2_ArriveInDomesticMusic", musicObj);
		AudioWrapper.SetMusicState ("E2_Music", "Dom_OutsideGrocery");
		
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Domestication"), this);
	}
	
	void DialogueEnd()
	{		
		SaveManager.AddGameObjectToSaveList(openingAreaSaveObject);
		SaveManager.Save();
		
		bats.SetActive(true);
		AudioWrapper.PostEvent("E2_Ambience_Bats",bats);
		
		Samus.instance.anim.Play("Idle");
		
		Samus.state = Samus.State.Idle;
		Samus.instance.charTransform.eulerAngles = new Vector3(0,-90,0);
		
		transform.parent = null;
		
		foreach (GameObject go in stuffToDelete)
		{
			Destroy(go);
		}
		
		Destroy(gameObject);
	}
}
