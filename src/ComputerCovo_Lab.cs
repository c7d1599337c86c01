/*
 * Builds a single-screen lab chemicals note of two paragraphs, followed by a menu that holds only
 * a back option.
 */
using UnityEngine;

public class ComputerCovo_Lab : Conversation{
	private DialogueChoice firstChoice;

	public ComputerCovo_Lab(){
		//first screen
		string firstText = Strings.labChemicalsNote + "\n\n" + Strings.labChemicalsNote2;
		firstNode = new DialogueStatement(firstText);
		DialogueStatement choice3 = new DialogueStatement(Strings.back,string.Empty);
		DialogueChoice backComputerChoice =new DialogueChoice(new DialogueStatement[]{choice3});	
		firstNode.target = backComputerChoice;
	}
}
