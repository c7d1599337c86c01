using UnityEngine;

public class DialogueChoice : DialogueNode
{
    // Subset of statements the player has to choose
    public DialogueStatement[] choices;
    public DialogueStatement[] selectableChoices;

    public DialogueChoice(DialogueStatement[] c)
    {
        choices = c;
    }

    // Called before switching a choice node
    // Decides which statements appear, then stores the satisfactory ones in selectableChoices
    public void BuildSelectableChoices ()
    {
        // First count the valid ones and update their hasBeenFired flag
        int count = 0;

        // shareCheck marks hasBeenFired even on options that stay hidden, and this method never
        // clears the flag.
        foreach (DialogueStatement d in choices)
        {
            // Increase count (make room) for null predicates
            // This statement always appears
            if (d.visibilityCheck == null) count++;
            // Make room for statements with true evaluations
            else if (d.visibilityCheck()) count++;

            // If check was true, mark shared
            if (d.shareCheck != null && d.shareCheck()) d.hasBeenFired = true;
        }

        selectableChoices = new DialogueStatement[count];

        // Fill array
        int i = 0;

        // Each visibilityCheck runs again here and must return what it returned in the count pass,
        // or the writes run past the array's end or leave null slots at its end.
        foreach (DialogueStatement d in choices)
        {
            // All for null predicates
            if (d.visibilityCheck == null)
            {
                selectableChoices[i] = d;
                i++;
            }
            // Only for true predicates
            else if (d.visibilityCheck())
            {
                selectableChoices[i] = d;
                i++;
            }
        }
    }
}
