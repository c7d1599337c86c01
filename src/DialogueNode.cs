/// <summary>
/// Links dialogue nodes: reading target marks the linked node fired, and later reads return that
/// node's secondaryTarget instead if one is set.
/// </summary>
public class DialogueNode
{
	public bool hasBeenFired;

	public DialogueNode secondaryTarget;

	private DialogueNode _target;

	public string[] desiredTargetNumbers;

	public DialogueNode target
	{
		get
		{
			if (_target != null)
			{
				if (_target.hasBeenFired && _target.secondaryTarget != null)
				{
					return _target.secondaryTarget;
				}
				_target.hasBeenFired = true;
				return _target;
			}
			return null;
		}
		set
		{
			_target = value;
		}
	}
}
