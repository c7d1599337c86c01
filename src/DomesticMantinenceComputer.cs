/*
 * A maintenance terminal whose computer conversation lets the player step the static season
 * through Spring, Summer, Autumn and Winter, saving each change. Used walks the player over, and
 * the arrival coroutine freezes the button-press animation and opens the dialogue.
 * ComputerConversationEnd then resumes the animation in ExitScreen and returns the player to Idle.
 * WiFi opens the same dialogue remotely, but only once canSetDate is true.
 */
using UnityEngine;
using System.Collections;

public class DomesticMantinenceComputer : SavableObject {
	
	public static bool canSetDate = false;
	public static string season = "Spring - Yellow";
	
	public bool cheat = false;
	public Texture2D bgImage;
	
	public GameObject wireDP;
	bool hasSeenWireHint = false;
	bool wantsToSeeWireHint = false;
	
	private ComputerCovo_DomesticMaintinence convo;

	private void Start () 
	{
		// Replaces the field's initial value, so the season is summer each time this component
		// starts. convo is created here and SaveManager_Load uses it, so a load has to come after
		// Start.
		season = Strings.lvl2DomesticTerminalSeasonSummer;
		convo = new ComputerCovo_DomesticMaintinence();
	}

	private void Talk () 
	{
		OnScreenMessages.ShowText(Strings.iCant);
	}

	private void WiFi () 
	{
		if (canSetDate == true) 
			DialogueSystem.main.EnableForComputerInterface(convo, this, ComputerConversationEnd, bgImage);
	}
	
	private void Used () 
	{
		StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.5f, false, this, "PlayerArivedAtInteractiveObject", null, null, true));
	}
	
	IEnumerator PlayerArivedAtInteractiveObject () 
	{
		string animName = "TurnCW90";
		if (!Samus.facingLeft) animName = "TurnCCW90";
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName)) 
			yield return null;
		
		Samus.instance.charTransform.eulerAngles = new Vector3(0, 0 , 0);				

		
		Samus.instance.anim.Play("PushButton");
		AudioWrapper.PostEvent("Generic_PushButtonOnDelay", gameObject);

		// The press is held at 60 % with speed 0 while the dialogue is open; ExitScreen sets the
		// speed back to 1.
		while (Samus.instance.anim["PushButton"].normalizedTime < 0.6f) 
			yield return null;
		
		Samus.instance.anim["PushButton"].speed = 0;
		
		AudioWrapper.PostEvent("E2_ActivateComputerLog", gameObject);
		
		DialogueSystem.main.EnableForComputerInterface(convo, this, ComputerConversationEnd, bgImage);
	}
	
	private void HasSeenBeautification () 
	{		
		if(wireDP)
		{
			wireDP.SetActive(true);
			// The hint is queued only once per terminal. If easy mode is off when the conversation
			// ends, the request stays pending rather than being dropped.
			if(!hasSeenWireHint)
			{
				hasSeenWireHint = true;
				wantsToSeeWireHint = true;
			}
		}		
	}
		
	private void ComputerConversationEnd () 
	{
		if(wantsToSeeWireHint && Settings.easyMode)
		{
			OnScreenMessages.ShowText(Strings.cutWireHint);
			wantsToSeeWireHint = false;
		}
		
		StartCoroutine(ExitScreen());
	}
	
	IEnumerator ExitScreen () 
	{
		Samus.instance.anim["PushButton"].speed = 1;
		
		while (Samus.instance.anim.IsPlaying("PushButton")) 
			yield return null;
			
		// Turns the opposite way to the arrival turn, so a player facing left turns CW on the way
		// in and CCW on the way out, ending on their original side.
		string animName = "TurnCCW90";
		if (!Samus.facingLeft) animName = "TurnCW90";
		Samus.instance.anim.Play(animName);
		
		while (Samus.instance.anim.IsPlaying(animName)) 
			yield return null;

		if (Samus.facingLeft)
			Samus.instance.charTransform.eulerAngles = new Vector3(0, -90 , 0);
		else
			Samus.instance.charTransform.eulerAngles = new Vector3(0, 90 , 0);
		Samus.instance.anim.Play("Idle");
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	/// <summary>
	/// Each call moves one step along the cycle: for example, Autumn becomes Winter and the save
	/// list records "Winter". A season matching none of the four is left as it is, but the node is
	/// still rebuilt.
	/// </summary>
	private void AttemptingToSetDate () 
	{
		if(season == Strings.lvl2DomesticTerminalSeasonSpring) // SUMMER
		{
			season = Strings.lvl2DomesticTerminalSeasonSummer;
			SaveManager.AddGameObjectToSaveList(gameObject, "Summer");
		}
		else if(season == Strings.lvl2DomesticTerminalSeasonSummer) // AUTUMN
		{
			season = Strings.lvl2DomesticTerminalSeasonAutumn;
			SaveManager.AddGameObjectToSaveList(gameObject, "Autumn");
		}
		else if(season == Strings.lvl2DomesticTerminalSeasonAutumn) // WINTER
		{
			season = Strings.lvl2DomesticTerminalSeasonWinter;
			SaveManager.AddGameObjectToSaveList(gameObject, "Winter");
		}
		else if(season == Strings.lvl2DomesticTerminalSeasonWinter) // SPRING
		{
			season = Strings.lvl2DomesticTerminalSeasonSpring;
			SaveManager.AddGameObjectToSaveList(gameObject, "Spring");
		}		
		
		convo.RebuildNode();
	}
	
	/// <summary>
	/// Maps the plain names written by AttemptingToSetDate back to the season strings; any other
	/// argument leaves season unchanged.
	/// </summary>
	public override void SaveManager_Load (string arg) 
	{
		if(arg == "Spring")
			season = Strings.lvl2DomesticTerminalSeasonSpring;
		if(arg == "Summer")
			season = Strings.lvl2DomesticTerminalSeasonSummer;
		if(arg == "Autumn")
			season = Strings.lvl2DomesticTerminalSeasonAutumn;
		if(arg == "Winter")
			season = Strings.lvl2DomesticTerminalSeasonWinter;
		
		convo.RebuildNode();
	}
			
}
