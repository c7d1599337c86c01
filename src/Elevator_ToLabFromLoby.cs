/*
 * Finishes the lobby-to-labs elevator ride by switching the music to the labs state and enabling
 * the music triggers. The first time, it starts the Labs conversation. On later rides, or after a
 * save loads, it skips straight to destroying stuffToDestroy and returning the player to idle.
 */
using UnityEngine;

public class Elevator_ToLabFromLoby : Elevator
{
	public bool seenOnce;

	public GameObject MusicTriggers;

	public override void StartEvent ()
	{
	}
	
	public override void EndEvent ()
	{
		SaveManager.AddGameObjectToSaveList(this.gameObject);
		
		AudioWrapper.SetMusicState ("E2_Music", "Labs");
		
		if (MusicTriggers)
		{
			MusicTriggers.SetActive(true);
		}

		// seenOnce lets the conversation play only once.
		if(!seenOnce)
		{
			seenOnce = true;
			UserData.hasHadCivicConversation = true;
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Labs"),this);
		}
		else
		{
			EndStuff();
		}
	}
	
	public override void SaveManager_Load ()
	{	
		seenOnce = true;
		
		if (stuffToDestroy.Length > 0)
		{
			foreach (GameObject go in stuffToDestroy)
			{
				if (go)
				{
					Destroy(go);
				}
			}
		}
	}
	
	private void DialogueEnd()
	{
		EndStuff();
	}
	
	private void EndStuff()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		
		if (stuffToDestroy.Length > 0)
		{
			foreach (GameObject go in stuffToDestroy)
			{
				if (go)
				{
					Destroy(go);
				}
			}
		}
		stuffToDestroy = new GameObject[0];
	}
}
