/*
 * Builds a two-page slug log: the first page offers next or quit, next shows the third paragraph,
 * and that page offers only quit, reusing the same quit statement in both menus.
 */
using UnityEngine;

public class Log_Slug : Conversation{
	private DialogueChoice firstChoice;
	
	public Log_Slug(){
		//first screen
		string firstText = Strings.TheHiveSlug + "\n\n"+"     " + Strings.SlugLog + "\n\n"+"     " + Strings.SlugLog2+ "\n\n\n"+ Strings.selectNextToContinue;
		DialogueStatement response = new DialogueStatement("     " + Strings.SlugLog3);
		// Only the first page is built with "ReadLog" and false.
		firstNode = new DialogueStatement(firstText,"ReadLog",false);
		DialogueStatement choice1 = new DialogueStatement(Strings.next,string.Empty);
		DialogueStatement choice2 = new DialogueStatement(Strings.quit,string.Empty);
		choice1.target = response;
		DialogueChoice choice1Again =new DialogueChoice(new DialogueStatement[]{choice1,choice2});
		DialogueChoice backComputerChoice =new DialogueChoice(new DialogueStatement[]{choice2});
		firstNode.target = choice1Again;
		response.target = backComputerChoice;
	}
}
