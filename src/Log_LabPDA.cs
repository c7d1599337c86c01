/*
 * Builds a PDA log with five readable entries. The intro screen lists the entries plus quit, and
 * each entry's text leads to a lone back option that returns to the intro, so entries can be read
 * in any order and more than once.
 */
using UnityEngine;

public class Log_LabPDA : Conversation{
	private DialogueChoice firstChoice;

    public Log_LabPDA()
    {
        firstNode = new DialogueStatement(Strings.observationPDAIntro);
        DialogueStatement choice1 = new DialogueStatement(Strings.readEntry1,string.Empty);
        DialogueStatement choice2 = new DialogueStatement(Strings.readEntry2,string.Empty);
        DialogueStatement choice3 = new DialogueStatement(Strings.readEntry3,string.Empty);
        DialogueStatement choice4 = new DialogueStatement(Strings.readEntry4,string.Empty);
        DialogueStatement choice5 = new DialogueStatement(Strings.readEntry5,string.Empty);
        DialogueStatement choiceQuit = new DialogueStatement(Strings.quit,string.Empty);
        DialogueStatement choiceBack = new DialogueStatement(Strings.back,string.Empty);

        DialogueStatement response1 = new DialogueStatement("     " + Strings.observationPDAEntry1 + "\n\n     " + Strings.observationPDAEntry1_2);
        DialogueStatement response2 = new DialogueStatement("     " + Strings.observationPDAEntry2 + "\n\n     " + Strings.observationPDAEntry2_2);
        DialogueStatement response3 = new DialogueStatement("     " + Strings.observationPDAEntry3);
        DialogueStatement response4 = new DialogueStatement("     " + Strings.observationPDAEntry4 + "\n\n     " + Strings.observationPDAEntry4_2);
        // Only the fifth entry is built with "ReadLog" and false, the same arguments the fish and
        // slug logs give their pages.
        DialogueStatement response5 = new DialogueStatement(Strings.observationPDAEntry5 + "\n\n     " + Strings.observationPDAEntry5_2,"ReadLog",false);

        choice1.target = response1;
        choice2.target = response2;
        choice3.target = response3;
        choice4.target = response4;
        choice5.target = response5;
        // Back returns to the intro node, which closes the loop between the menu and each entry.
        choiceBack.target = firstNode;
        
        // Quit appears only in the intro menu; the entry pages offer back alone.
        DialogueChoice firstComputerChoice =new DialogueChoice(new DialogueStatement[]{choice1,choice2,choice3,choice4,choice5,choiceQuit });
        DialogueChoice backComputerChoice =new DialogueChoice(new DialogueStatement[]{choiceBack});

        response1.target = backComputerChoice;
        response2.target = backComputerChoice;
        response3.target = backComputerChoice;
        response4.target = backComputerChoice;
        response5.target = backComputerChoice;
        firstNode.target = firstComputerChoice;
	}
}
