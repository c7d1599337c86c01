/*
 * Builds a one-page duct note of three paragraphs separated by blank lines, ending in a menu whose
 * only entry is quit.
 */
using UnityEngine;

public class Log_Duct : Conversation{
	private DialogueChoice firstChoice;
	
	public Log_Duct(){
		//first screen
		string firstText = Strings.lvl2DuctsNote + "\n\n" + Strings.lvl2DuctsNote2 + "\n\n" + Strings.lvl2DuctsNote3;
		firstNode = new DialogueStatement(firstText);
		DialogueStatement choice1 = new DialogueStatement(Strings.quit,string.Empty);
		DialogueChoice backComputerChoice =new DialogueChoice(new DialogueStatement[]{choice1});	
		firstNode.target = backComputerChoice;
	}
}
