/*
 * Base holder for a dialogue graph and two avatar textures; subclasses or ConversationBuilder set
 * firstNode, which GetFirstNode returns.
 */
using UnityEngine;

public class Conversation{
	public DialogueNode firstNode;
	public Texture2D avatar;
	public Texture2D avatar2;

    #region New Methods
    public void Init()
    {
        return;
    }

    #endregion

    #region v1 methods
    public DialogueNode GetFirstNode()
	{
			return firstNode;
	}
	
	public virtual void SetSharedStatementTargets(){
	}
	#endregion
}
