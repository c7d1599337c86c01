/*
 * Builds a maintenance-terminal dialogue graph by hand. The first screen offers four systems plus
 * quit, and each of the first three answers leads to a back/quit menu. The fourth option is gated:
 * its gateTargets hold the all-nominal answer at slot 0 and the answer with the manual-set option
 * at slot 1, and CanSetDate returns 1 only while DomesticMantinenceComputer.canSetDate is true.
 * RebuildNode swaps in a fresh copy of that slot-1 answer so it shows the current season.
 */
using UnityEngine;

public class ComputerCovo_DomesticMaintinence : Conversation{
	private DialogueChoice firstChoice;
	private DialogueStatement choice4Statement;
	public DialogueStatement choice4_1;
	public DialogueStatement response1_4;
	public DialogueStatement choiceBack;
	public DialogueStatement choiceQuit;
	public DialogueChoice choice4;

	public ComputerCovo_DomesticMaintinence(){
		//first screen
		string firstText = Strings.lvl2DomesticTerminal1;
		firstNode = new DialogueStatement(firstText);
		DialogueStatement choice1 = new DialogueStatement(Strings.lvl2DomesticTerminalQ1,string.Empty);
		DialogueStatement response1_1 = new DialogueStatement(Strings.Status + "  " + Strings.AllSystemsNominal + "\n\n" + Strings.MaintenenceInstructions + "\n" + Strings.lvl2DomesticTerminalR1_M + "\n\n" + Strings.Description + "\n" + Strings.lvl2DomesticTerminalR1_D);
		
		DialogueStatement choice2 = new DialogueStatement(Strings.lvl2DomesticTerminalQ2,string.Empty);
		DialogueStatement response1_2 = new DialogueStatement(Strings.Status + "  " + Strings.AllSystemsNominal + "\n\n" + Strings.MaintenenceInstructions + "\n" + Strings.lvl2DomesticTerminalR2_M + "\n\n" + Strings.Description + "\n" + Strings.lvl2DomesticTerminalR2_D);
		
		DialogueStatement choice3 = new DialogueStatement(Strings.lvl2DomesticTerminalQ3,string.Empty);
		DialogueStatement response1_3 = new DialogueStatement(Strings.Status + "  " + Strings.AllSystemsNominal + "\n\n" + Strings.MaintenenceInstructions + "\n" + Strings.lvl2DomesticTerminalR3_M + "\n\n" + Strings.Description + "\n" + Strings.lvl2DomesticTerminalR3_D);
		
		choice4Statement = new DialogueStatement(Strings.lvl2DomesticTerminalQ4,string.Empty, CanSetDate);
		// The season is read once, when this string is built, so the text keeps the old season
		// until RebuildNode builds it again.
		response1_4 = new DialogueStatement(Strings.Status + "  " + Strings.lvl2DomesticTerminalR4_DMG_S + "\n\n" + Strings.MaintenenceInstructions + "\n" + Strings.lvl2DomesticTerminalR4_M + "\n\n" + Strings.Description + "\n" + Strings.lvl2DomesticTerminalR4_D + "\n\n" + Strings.CurrentSetting + "\n" + DomesticMantinenceComputer.season);
		choice4_1 = new DialogueStatement(Strings.lvl2DomesticTerminalManuallySetDate,string.Empty,"AttemptingToSetDate");
		DialogueStatement response1_4_1 = new DialogueStatement(Strings.Status + "  " + Strings.AllSystemsNominal + "\n\n" + Strings.MaintenenceInstructions + "\n" + Strings.lvl2DomesticTerminalR4_M + "\n\n" + Strings.Description + "\n" + Strings.lvl2DomesticTerminalR4_D + "\n\n" + Strings.CurrentSetting + "\n" + DomesticMantinenceComputer.season,"HasSeenBeautification",false);
		
		choiceBack = new DialogueStatement(Strings.back,string.Empty);
		choiceQuit = new DialogueStatement(Strings.quit,string.Empty);

		choice1.target = response1_1;
		choice2.target = response1_2;
		choice3.target = response1_3;
		// The plain target points back to the first screen; the two answers are reached through
		// gateTargets.
		choice4Statement.target = firstNode;
		choice4Statement.gateTargets = new DialogueNode[]{response1_4_1,response1_4};
		// Choosing the manual-set option shows response1_4 again, and that answer offers the
		// option again through choice4.
		choice4_1.target = response1_4;
		choiceBack.target = firstNode;
		
		DialogueChoice firstComputerChoice = new DialogueChoice(new DialogueStatement[]{choice1,choice2,choice3,choice4Statement,choiceQuit});
		choice4 = new DialogueChoice(new DialogueStatement[]{choice4_1,choiceBack,choiceQuit});
		DialogueChoice backComputerChoice = new DialogueChoice(new DialogueStatement[]{choiceBack,choiceQuit});
		
		firstNode.target = firstComputerChoice;
		response1_1.target = backComputerChoice;
		response1_2.target = backComputerChoice;
		response1_3.target = backComputerChoice;
		response1_4.target = choice4;
		response1_4_1.target = backComputerChoice;
	}

	/// <summary>
	/// Returns 1 while canSetDate is true and 0 otherwise, matching the two slots given to
	/// gateTargets in the constructor.
	/// </summary>
	private int CanSetDate(){
		if(DomesticMantinenceComputer.canSetDate){
			return 1;
		}
		return 0;
	}

	public void RebuildNode(){
		// Re-creates response1_4 and choice4 so the text picks up the current season, then relinks
		// every reference to the old answer: its own target, choice4_1.target and gateTargets slot
		// 1. The slot-0 answer is not rebuilt.
		response1_4 = new DialogueStatement(Strings.Status + "  " + Strings.lvl2DomesticTerminalR4_DMG_S + "\n\n" + Strings.MaintenenceInstructions + "\n" + Strings.lvl2DomesticTerminalR4_M + "\n\n" + Strings.Description + "\n" + Strings.lvl2DomesticTerminalR4_D + "\n\n" + Strings.CurrentSetting + "\n" + DomesticMantinenceComputer.season);
		choice4 = new DialogueChoice(new DialogueStatement[]{choice4_1,choiceBack,choiceQuit});
		response1_4.target = choice4;
		choice4_1.target = response1_4;
		choice4Statement.gateTargets[1] = response1_4;
		// Puts the running dialogue on the manual-set option itself.
		DialogueSystem.main.currentNode = choice4_1;
	}
}
