/// <summary>
/// Builds a one-page note whose last string follows a single newline instead of a blank line, then
/// a choice holding only a quit player line with no target.
/// </summary>
public class Log_SuperConductor : Conversation
{
	private DialogueChoice firstChoice;

	public Log_SuperConductor()
	{
		firstNode = new DialogueStatement(Strings.lvl2SuperConductorNote + "\n\n" + Strings.lvl2SuperConductorNote_2 + "\n\n" + Strings.lvl2SuperConductorNote2 + "\n\n" + Strings.lvl2SuperConductorNote3 + "\n" + Strings.brian);
		DialogueStatement dialogueStatement = new DialogueStatement(Strings.quit, string.Empty);
		DialogueChoice dialogueChoice = new DialogueChoice(new DialogueStatement[1] { dialogueStatement });
		firstNode.target = dialogueChoice;
	}
}
