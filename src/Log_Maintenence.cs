/// <summary>
/// Builds a two-page log. The first page leads to a choice of next or quit; next leads to the
/// second page, whose choice offers only quit. The option statements use the (abbreviation, text)
/// constructor with empty text, so Strings.next and Strings.quit land in abrv and player is true.
/// The one quit statement is shared by both choices and has no target.
/// </summary>
public class Log_Maintenence : Conversation
{
	private DialogueChoice firstChoice;

	public Log_Maintenence()
	{
		firstNode = new DialogueStatement(Strings.lvl2MaintenenceTerminationNotice + "\n\n     " + Strings.lvl2MaintenenceTerminationNotice_2 + "\n\n     " + Strings.lvl2MaintenenceTerminationNotice_3 + "\n\n\n\n" + Strings.selectNextToContinue);
		DialogueStatement dialogueStatement = new DialogueStatement("     " + Strings.lvl2MaintenenceTerminationNotice_4 + "\n\n     " + Strings.lvl2MaintenenceTerminationNotice2 + "\n\n" + Strings.lvl2MaintenenceTerminationNotice2_2 + "\n\n" + Strings.lvl2MaintenenceTerminationNotice2_3 + "\n" + Strings.lvl2MaintenenceTerminationNotice2_4);
		DialogueStatement dialogueStatement2 = new DialogueStatement(Strings.next, string.Empty);
		DialogueStatement dialogueStatement3 = new DialogueStatement(Strings.quit, string.Empty);
		dialogueStatement2.target = dialogueStatement;
		DialogueChoice dialogueChoice = new DialogueChoice(new DialogueStatement[2] { dialogueStatement2, dialogueStatement3 });
		DialogueChoice dialogueChoice2 = new DialogueChoice(new DialogueStatement[1] { dialogueStatement3 });
		firstNode.target = dialogueChoice;
		dialogueStatement.target = dialogueChoice2;
	}
}
