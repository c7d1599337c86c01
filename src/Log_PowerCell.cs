/*
 * Builds a one-page log from four localized notices joined by blank lines, followed by a choice
 * whose only option is a quit player line with no target.
 */
using UnityEngine;

public class Log_PowerCell : Conversation
{
	private DialogueChoice firstChoice;

	public Log_PowerCell()
	{
		Debug.Log("building power cell log");
		firstNode = new DialogueStatement(Strings.lvl2MaintenencePowerCellNotice + "\n\n" + Strings.lvl2MaintenencePowerCellNotice_2 + "\n\n" + Strings.lvl2MaintenencePowerCellNotice_3 + "\n\n" + Strings.lvl2MaintenencePowerCellNotice_4);
		DialogueStatement dialogueStatement = new DialogueStatement(Strings.quit, string.Empty);
		DialogueChoice dialogueChoice = new DialogueChoice(new DialogueStatement[1] { dialogueStatement });
		firstNode.target = dialogueChoice;
	}
}
