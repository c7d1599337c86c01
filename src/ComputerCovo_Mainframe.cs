/*
 * Builds a mainframe terminal menu: all four subsystem options lead to the same
 * accessing-subsystem message, and quit leads to a logging-out message. Both messages share one
 * menu whose only option cancels and returns to the first screen.
 */
using UnityEngine;

public class ComputerCovo_Mainframe : Conversation{
	private DialogueChoice firstChoice;

	public ComputerCovo_Mainframe(){
		//first screen
		string firstText = Strings.mainframeTerminal + "\n\n" + Strings.mainframeTerminal2 + "\n" + Strings.mainframeTerminal3;
		firstNode = new DialogueStatement(firstText);
		DialogueStatement choice1 = new DialogueStatement(Strings.mainframeTerminal_Sub_1,string.Empty);
		DialogueStatement choice2 = new DialogueStatement(Strings.mainframeTerminal_Sub_2,string.Empty);
		DialogueStatement choice3 = new DialogueStatement(Strings.mainframeTerminal_Sub_3,string.Empty);
		DialogueStatement choice4 = new DialogueStatement(Strings.mainframeTerminal_Sub_4,string.Empty);
		DialogueStatement choiceQuit = new DialogueStatement(Strings.quit,string.Empty);
		DialogueStatement response = new DialogueStatement(Strings.accessingSubsystem);
		DialogueStatement response2 = new DialogueStatement(Strings.loggingOut);
		DialogueStatement subBack = new DialogueStatement(Strings.cancelLoadingAndReturn,string.Empty);
		
		choice1.target = response;
		choice2.target = response;
		choice3.target = response;
		choice4.target = response;
		choiceQuit.target = response2;
		subBack.target = firstNode;
		
		DialogueChoice firstComputerChoice =new DialogueChoice(new DialogueStatement[]{choice1,choice2,choice3,choice4,choiceQuit});
		// Shared by both responses, so even after the logging-out message the only way on is back
		// to the first screen.
		DialogueChoice backComputerChoice =new DialogueChoice(new DialogueStatement[]{subBack});
		response.target = backComputerChoice;
		response2.target = backComputerChoice;
		
		firstNode.target = firstComputerChoice;
	}
}
