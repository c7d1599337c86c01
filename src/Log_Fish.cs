/*
 * Builds a one-page fish log whose paragraphs are indented by five spaces, built with "ReadLog"
 * and false, and followed by a single back option.
 */
using UnityEngine;

public class Log_Fish : Conversation{
	private DialogueChoice firstChoice;
	
	public Log_Fish(){
		//first screen
		string firstText = Strings.TheJawFish + "\n\n"+"     " + Strings.FishLog + "\n\n"+"     " + Strings.FishLog2;
		firstNode = new DialogueStatement(firstText, "ReadLog", false);
		DialogueStatement choice1 = new DialogueStatement(Strings.back,string.Empty);
		DialogueChoice backComputerChoice =new DialogueChoice(new DialogueStatement[]{choice1});
		firstNode.target = backComputerChoice;
	}
}
