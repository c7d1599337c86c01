/*
 * Chooses which conversation the first mainframe screen starts each time it is used. The first use
 * plays Arrive and then powers up the interface. Later uses play Arrive Linger until
 * MainframeTerminal sends HasUsedMainframe. After that they play Save Josephs and hand over to the
 * terminal's second-talk sequence.
 */
using UnityEngine;

public class MainframeScreen : MonoBehaviour
{
	public GameObject interfaceDP;
	public GameObject interfaceLight;
	public Renderer interfaceScreen;

	private bool talkedOnce;
	private bool hasUsedMainframe;
	
	private void Used ()
	{
		// Player control is taken before any conversation; each callback except
		// CallBackFromSecondConvo returns it, and for that one the terminal's OpenUpSecurityCage
		// does it.
		Samus.instance.transferToNIS = true;
		if (!talkedOnce)
		{
			talkedOnce = true;
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Arrive"), this, CallBackFromFirstConvo);
		}
		else if (!hasUsedMainframe)
		{
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Arrive Linger"), this, CallBackFromMonologue);
		}
		else
		{
			DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Save Josephs"), this, CallBackFromSecondConvo);
		}
	}

	private void CallBackFromFirstConvo ()
	{
		AudioWrapper.PostEvent("E2_5_MainframeTerminalOn", interfaceDP.gameObject);
		interfaceDP.SetActive(true);
		interfaceLight.SetActive(true);
		interfaceScreen.material.SetFloat("_multiplier", 0.4f);
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}

	private void  CallBackFromSecondConvo()
	{
		MainframeTerminal.instance.TalkedToMainframeForTheSecondTime();
	}
	
	private void HasUsedMainframe ()
	{
		hasUsedMainframe = true;
	}

	
	private void CallBackFromMonologue ()
	{
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
	}

}
