/*
 * A savable world object that, when used or reached over WiFi, walks the character to itself,
 * optionally plays a pick-up or quarter-turn animation, then opens its conversation in the
 * computer dialogue view and pauses time. The conversation is built at Start by reflection from a
 * type name. When it ends, time resumes and the character returns to idle, but only after a
 * one-time log tutorial if that has not been seen. A static count of viewed logs can grant an
 * achievement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LogPickup : SavableObject
{
	/// <summary>
	/// This count is shared by all pickups and includes logs restored by SaveManager_Load. The
	/// achievement fires only when a fresh view brings it to exactly 7.
	/// </summary>
	public static int pickups;

	public string conversationName;

	public Texture2D bgImage;

	private Conversation convo;

	public bool turnToUse;

	public bool justLook;

	public bool doubleSided;

	public bool lockRotationOnArival;

	public string wwiseEventName;

	private bool viewed;

	public string logName = "Default";

	public float walkToDistance = 0.6f;

	private void Start()
	{
		logName = Strings.GetLocTextWithKey(logName);
		// conversationName must name a Conversation type that Type.GetType can resolve and that
		// has a parameterless constructor, such as Log_PowerCell; otherwise CreateInstance fails.
		if (conversationName != string.Empty)
		{
			System.Type type = System.Type.GetType(conversationName);
			convo = System.Activator.CreateInstance(type) as Conversation;
		}
		else
		{
			Debug.LogWarning("LogPickup initialized with no conversation name");
		}
	}

	private void Used()
	{
		// The arrival callback is passed by its string name, so renaming
		// PlayerArivedAtPickupObject breaks the lookup.
		this.StartCoroutine(Samus.instance.WalkToTargetAndCallBack(base.transform.position, walkToDistance, doubleSided, this, "PlayerArivedAtPickupObject", null, null, lockRotationOnArival));
	}

	private void Talk()
	{
		OnScreenMessages.ShowText(Strings.iCant);
	}

	private void WiFi()
	{
		Used();
	}

	private IEnumerator PlayerArivedAtPickupObject()
	{
		yield return new WaitForSeconds(0.2f);
		// Plain pickups wait until the PickUp animation is half done. turnToUse turns 90 degrees
		// by facing and then snaps rotation to zero. justLook skips both animations.
		if (!turnToUse && !justLook)
		{
			Samus.instance.anim.Play("PickUp");
			while (Samus.instance.anim["PickUp"].normalizedTime < 0.5f)
			{
				yield return null;
			}
		}
		else if (turnToUse)
		{
			if (Samus.facingLeft)
			{
				Samus.instance.anim.Play("TurnCW90");
				while (Samus.instance.anim.IsPlaying("TurnCW90"))
				{
					yield return null;
				}
			}
			else
			{
				Samus.instance.anim.Play("TurnCCW90");
				while (Samus.instance.anim.IsPlaying("TurnCCW90"))
				{
					yield return null;
				}
			}
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 0f, 0f);
			Samus.instance.anim.Play("Idle");
		}
		EnableConversation();
		SaveManager.AddGameObjectToSaveList(base.gameObject);
		// viewed stops repeat uses of the same log from counting twice or re-adding it to
		// Inventory.viewedLogs.
		if (!viewed)
		{
			pickups++;
			if (pickups == 7)
			{
				Achievements.GrantAchivement("Diaggnostic");
			}
			Inventory.viewedLogs.Add(this);
			viewed = true;
		}
	}

	public void EnableConversation()
	{
		AudioWrapper.PostEvent(wwiseEventName, base.gameObject);
		DialogueSystem.main.EnableForComputerInterface(convo, this, ComputerConversationEnd, bgImage);
		// Time stays paused while the log is open; ComputerConversationEnd or ShowLogsTutorial
		// sets timeScale back to 1.
		Time.timeScale = 0f;
	}

	public virtual void ComputerConversationEnd()
	{
		if (UserData.hasSeenLogTutorial)
		{
			Time.timeScale = 1f;
			if (InGameMenu.instance.enabled)
			{
				InGameMenu.instance.ExitLogView();
			}
			else if (turnToUse)
			{
				this.StartCoroutine(TurnBack());
			}
			else
			{
				Samus.instance.transferToNIS = false;
				Samus.state = Samus.State.Idle;
			}
		}
		else
		{
			// Time stays at 0 here until the tutorial is dismissed.
			this.StartCoroutine(ShowLogsTutorial());
		}
	}

	private IEnumerator ShowLogsTutorial()
	{
		FullScreenTutorials.instance.Show(Strings.viewingLogsTitle, Strings.viewingLogsText);
		// Skipping one frame first stops a key press from the current frame from dismissing the
		// tutorial at once.
		yield return null;
		while (!Inputs.GetKeyDown(Inputs.keyActivate))
		{
			yield return null;
		}
		UserData.hasSeenLogTutorial = true;
		Time.timeScale = 1f;
		if (turnToUse)
		{
			this.StartCoroutine(TurnBack());
		}
		else
		{
			Samus.instance.transferToNIS = false;
			Samus.state = Samus.State.Idle;
		}
	}

	/// <summary>
	/// Reverses the turnToUse turn, then sets yaw to -90 when facing left and 90 otherwise before
	/// going idle.
	/// </summary>
	private IEnumerator TurnBack()
	{
		if (Samus.facingLeft)
		{
			Samus.instance.anim.Play("TurnCCW90");
			while (Samus.instance.anim.IsPlaying("TurnCCW90"))
			{
				yield return null;
			}
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, -90f, 0f);
		}
		else
		{
			Samus.instance.anim.Play("TurnCW90");
			while (Samus.instance.anim.IsPlaying("TurnCW90"))
			{
				yield return null;
			}
			Samus.instance.charTransform.eulerAngles = new Vector3(0f, 90f, 0f);
		}
		Samus.instance.anim.Play("Idle");
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}

	/// <summary>
	/// Restoring a saved log counts it as viewed without running the achievement check or opening
	/// the conversation.
	/// </summary>
	public override void SaveManager_Load()
	{
		viewed = true;
		pickups++;
		Inventory.viewedLogs.Add(this);
	}
}
