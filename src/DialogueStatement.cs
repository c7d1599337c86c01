/*
 * A dialogue line that can swap to alternate text and abbreviation once UserData.selfAwareness
 * reaches minAwareness. It picks its next node either through the inherited one-shot target or by
 * using a gate delegate's return value as an index into gateTargets. Every constructor that takes
 * an abbreviation also sets player to true; the (string, string, bool) one takes player from its
 * argument.
 */
using UnityEngine;

public class DialogueStatement : DialogueNode
{
	public string statement;

	public string abrv;

	public string statementLVL2;

	public string abrvLVL2;

	public DialogueNode LVL2Target;

	public bool player;

	public int minAwareness;

	public string callBackMethod;

	public string soundFile;

	public Delegates.IntDelegate gateCheck;

	public DialogueNode[] gateTargets;

	public Delegates.BoolDelegate accessibilityCheck;

	public Delegates.BoolDelegate visibilityCheck;

	public Delegates.BoolDelegate shareCheck;

	public int avatarNumber;

	public DialogueStatement(string s)
	{
		avatarNumber = 1;
		statement = s;
		abrv = null;
		player = false;
		minAwareness = 1;
		gateCheck = null;
	}

	public DialogueStatement(string s, int n)
	{
		avatarNumber = n;
		statement = s;
		abrv = null;
		player = false;
		minAwareness = 1;
		gateCheck = null;
	}

	public DialogueStatement(string s, int n, string cb)
	{
		avatarNumber = n;
		statement = s;
		abrv = null;
		player = false;
		minAwareness = 1;
		gateCheck = null;
		callBackMethod = cb;
	}

	public DialogueStatement(string s, Delegates.IntDelegate d)
	{
		avatarNumber = 1;
		statement = s;
		abrv = null;
		player = false;
		minAwareness = 1;
		gateCheck = d;
	}

	public DialogueStatement(string s, string cb, bool isPlayer)
	{
		avatarNumber = 1;
		statement = s;
		abrv = null;
		player = isPlayer;
		callBackMethod = cb;
		minAwareness = 1;
		gateCheck = null;
	}

	public DialogueStatement(string s, bool p)
	{
		avatarNumber = 1;
		statement = s;
		abrv = null;
		player = p;
		minAwareness = 1;
		gateCheck = null;
	}

	public DialogueStatement(string a, string s)
	{
		avatarNumber = 1;
		statement = s;
		abrv = a;
		player = true;
		minAwareness = 1;
		gateCheck = null;
	}

	public DialogueStatement(string a, string s, Delegates.IntDelegate d)
	{
		avatarNumber = 1;
		statement = s;
		abrv = a;
		player = true;
		minAwareness = 1;
		gateCheck = d;
	}

	/// <summary>
	/// This overload sets accessibilityCheck instead of gateCheck, so Accessible() returns whatever
	/// the delegate reports.
	/// </summary>
	public DialogueStatement(string a, string s, Delegates.BoolDelegate d, bool bullshitDisambiguationParam)
	{
		avatarNumber = 1;
		statement = s;
		abrv = a;
		player = true;
		minAwareness = 1;
		accessibilityCheck = d;
	}

	public DialogueStatement(string a, string s, string cb)
	{
		avatarNumber = 1;
		statement = s;
		abrv = a;
		player = true;
		callBackMethod = cb;
		minAwareness = 1;
		gateCheck = null;
	}

	/// <summary>
	/// With m above 1, GetStatement and GetAbrv switch to s2 and a2 once selfAwareness reaches m;
	/// with m of 1 the level-2 strings are never shown.
	/// </summary>
	public DialogueStatement(string a, string s, string a2, string s2, int m)
	{
		avatarNumber = 1;
		statement = s;
		abrv = a;
		statementLVL2 = s2;
		abrvLVL2 = a2;
		player = true;
		minAwareness = m;
		gateCheck = null;
	}

	/// <summary>
	/// With minAwareness 3, a selfAwareness of 3 returns statementLVL2 and a selfAwareness of 2
	/// returns statement.
	/// </summary>
	public string GetStatement()
	{
		if (minAwareness == 1)
		{
			return statement;
		}
		if (minAwareness <= UserData.selfAwareness)
		{
			return statementLVL2;
		}
		return statement;
	}

	/// <summary>
	/// Uses the same awareness rule as GetStatement, applied to the abbreviation.
	/// </summary>
	public string GetAbrv()
	{
		if (minAwareness == 1)
		{
			return abrv;
		}
		if (minAwareness <= UserData.selfAwareness)
		{
			return abrvLVL2;
		}
		return abrv;
	}

	/// <summary>
	/// Without a gate, this reads the target property, whose getter marks the node fired. With a
	/// gate, the delegate's result is the array index, so it must be in range: a return of 1 picks
	/// gateTargets[1].
	/// </summary>
	public DialogueNode GetTarget()
	{
		if (gateCheck == null)
		{
			Debug.Log("Gate check was null");
			return target;
		}
		Debug.Log("Gate check was not null");
		return gateTargets[gateCheck()];
	}

	/// <summary>
	/// A statement with no accessibility check always counts as accessible.
	/// </summary>
	public bool Accessible()
	{
		if (accessibilityCheck == null)
		{
			return true;
		}
		return accessibilityCheck();
	}
}
