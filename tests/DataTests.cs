using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The data files of Resources/ as the game reads them: the five languages' strings and dialogue,
/// the conversations and the credits.
/// </summary>
public class DataTests : GameTest
{
	/// <summary>
	/// Marks every string field that the loaded language file keys, so a test can see which ones
	/// the next load rebuilt.
	/// </summary>
	static List<FieldInfo> MarkKeyedStrings()
	{
		List<FieldInfo> marked = new List<FieldInfo>();
		foreach (FieldInfo f in typeof(Strings).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (f.FieldType == typeof(string) && Strings.currentLanguageDoc.SelectSingleNode("DataPoints/" + f.Name) != null)
			{
				f.SetValue(null, "#unset");
				marked.Add(f);
			}
		}
		Strings.languages = null;
		return marked;
	}

	static List<string> StillMarked(List<FieldInfo> marked)
	{
		return marked.FindAll(f => (string)f.GetValue(null) == "#unset").ConvertAll(f => f.Name);
	}

	// Each language loads its own files and rebuilds every string, the tutorial prompts
	// with the current keys; the settings name a language by its spelling in the loaded file.
	[Fact]
	public void SwitchingLanguageRebuildsEveryStringFromThatLanguagesFiles()
	{
		Action[] loads = { Strings.SetLanguageToEnglish, Strings.SetLanguageToFrench, Strings.SetLanguageToItalian, Strings.SetLanguageToGerman, Strings.SetLanguageToSpanish };
		for (int i = 0; i < loads.Length; i++)
		{
			List<FieldInfo> marked = MarkKeyedStrings();
			loads[i]();
			Assert.Equal((Strings.CurrentLanguage)i, Strings.currentLanguage);
			Assert.Empty(StillMarked(marked));
			Assert.Equal(new[] { "English", "French", "Italian", "German", "Spanish" }, Strings.languages);
			Assert.Equal("Play", Strings.Play);
			Assert.Equal("Hold [" + Inputs.keyDataPointMenuString + "] to interact.", Strings.HoldToInteract);
			Assert.Equal("Impact detected.", Strings.GetConvoTextWithKey("After_the_Fall_1"));
		}

		Strings.SetLanguage(Strings.languages[(int)Strings.CurrentLanguage.Italian]);
		Assert.Equal(Strings.CurrentLanguage.Italian, Strings.currentLanguage);
		Strings.SetLanguage("Klingon");
		Assert.Equal(Strings.CurrentLanguage.Italian, Strings.currentLanguage);
	}

	// The game starts in Steam's language, and without Steam in English, whatever was
	// loaded before.
	[Fact]
	public void TheGameStartsInSteamsLanguageOrInEnglishWithoutSteam()
	{
		Steamworks.SteamInterface = new Steamworks.Interface();
		Steamworks.SteamInterface.Apps.language = "german";
		Host.Build(() => new GameObject("Language").AddComponent<SetSteamLanguage>());
		Host.Frame();
		Assert.Equal(Strings.CurrentLanguage.German, Strings.currentLanguage);

		Steamworks.SteamInterface = null;
		List<FieldInfo> marked = MarkKeyedStrings();
		Host.Build(() => new GameObject("Language").AddComponent<SetSteamLanguage>());
		Host.Frame();
		Assert.Equal(Strings.CurrentLanguage.English, Strings.currentLanguage);
		Assert.Empty(StillMarked(marked));
		Assert.Empty(Host.exceptions);
	}

	// Credits from the main menu types its screen, lists the fixed names and then the
	// file's, each tier under its heading, as the list scrolls down; Escape goes back.
	[Fact]
	public void CreditsScreenListsTheFilesNames()
	{
		Host.LoadLevel("MainMenu");
		Host.Run(4f);
		Host.Press(KeyCode.DownArrow);
		Host.Frame();
		Host.Press(KeyCode.DownArrow);
		Host.Frame();
		Host.Press(KeyCode.Return);
		Host.Run(2.5f);
		string shown = string.Join("\n", Host.guiText);
		Assert.Contains(Strings.LoadingCredits, shown);
		Assert.Contains("Alex Morrow", shown);
		Assert.DoesNotContain("Ada Whitlock", shown);

		HashSet<string> seen = new HashSet<string>();
		Host.Hold(Inputs.keyDown, true);
		for (int i = 0; i < 300; i++)
		{
			Host.Frame();
			seen.UnionWith(Host.guiText);
		}
		Host.Hold(Inputs.keyDown, false);
		foreach (string name in new[] { "Kickstarter Backers, Gold", "Ada Whitlock", "Kickstarter Backers, Silver", "Greta Holm", "Kickstarter Backers, Bronze", "Lena Quist" })
			Assert.Contains(name, seen);
		Assert.DoesNotContain("Gold", seen);

		Host.Press(KeyCode.Escape);
		Host.Frame();
		Host.Frame();
		Assert.DoesNotContain("Lena Quist", Host.guiText);
		Assert.Contains(">" + Strings.Credits, Host.guiText);
		Assert.Empty(Host.exceptions);
	}

	/// <summary>
	/// Every conversation the code builds by name, with the condition keys and the number of gate
	/// branches its caller gives it. The test stations' own conversations are named by their
	/// scenes.
	/// </summary>
	static readonly object[][] conversations =
	{
		new object[] { "After the Fall", null, 0 }, new object[] { "After Standing", null, 0 },
		new object[] { "Networking 1_1", null, 0 }, new object[] { "Networking 1_2", null, 0 }, new object[] { "Networking 1_3", null, 0 },
		new object[] { "Damaged Arid", null, 2 }, new object[] { "Power Core", null, 0 },
		new object[] { "Need Camo", null, 0 }, new object[] { "Gun Online", null, 0 },
		new object[] { "Evaluation 1_1", null, 0 }, new object[] { "Evaluation 1_2", null, 0 },
		new object[] { "Gun Shots", null, 0 }, new object[] { "Second Floor", null, 0 },
		new object[] { "Civic Area", null, 0 }, new object[] { "Labs", null, 0 }, new object[] { "Lobby", null, 0 },
		new object[] { "Domestication", null, 0 }, new object[] { "Meet Woodens", null, 0 },
		new object[] { "Fish", null, 0 }, new object[] { "Queen Slug", null, 0 }, new object[] { "Slug Thug", null, 0 },
		new object[] { "Rat", null, 0 }, new object[] { "Chase", null, 0 }, new object[] { "Fight", null, 0 },
		new object[] { "After Fight", null, 0 }, new object[] { "Discover Lying", null, 0 },
		new object[] { "Reprimand 1_1", null, 0 }, new object[] { "Reprimand 1_2", null, 0 },
		new object[] { "Observation Room", null, 0 }, new object[] { "Droid Encounter", null, 0 },
		new object[] { "Arrive", null, 0 }, new object[] { "Arrive Linger", null, 0 }, new object[] { "Save Josephs", null, 0 },
		new object[] { "Ambush", null, 0 }, new object[] { "Life Support", null, 0 }, new object[] { "Droid Deceit", null, 0 },
		new object[] { "Medical Room", null, 0 }, new object[] { "Human Scanned", null, 0 }, new object[] { "Rescanned", null, 0 },
		new object[] { "Head Gone", null, 0 }, new object[] { "Removed", null, 0 },
		new object[] { "Return Civic", null, 0 }, new object[] { "Finish Domestic First", null, 0 },
		new object[] { "First Failure", null, 0 }, new object[] { "First Talk Back", null, 0 },
		new object[] { "Kitchen Unavailable", null, 0 },
		new object[] { "Kitchen 1_1", new[] { "SeenCross", "TalkedCross", "ComplainedMenial" }, 2 },
		new object[] { "Kitchen 1_2", null, 3 },
		new object[] { "Vacuum 1_1", new[] { "SeenCross", "TalkedCross", "ComplainedMenial" }, 0 }, new object[] { "Vacuum 1_2", null, 2 },
		new object[] { "Nursery 1_1", new[] { "SeenCross", "TalkedCross", "ComplainedMenial" }, 0 }, new object[] { "Nursery 1_2", null, 0 },
		new object[] { "Dining Room 1_1", new[] { "SeenCross", "TalkedCross", "ComplainedMenial" }, 0 }, new object[] { "Dining Room 1_2", null, 3 },
		new object[] { "Cars 1_1", null, 0 }, new object[] { "Cars 1_2", null, 0 },
		new object[] { "Old Man", null, 0 }, new object[] { "Truck Fixed", null, 0 }, new object[] { "Truck Fixed 2", null, 0 },
		new object[] { "Playground 1_1", null, 0 }, new object[] { "Playground Success", null, 0 },
		new object[] { "Leave Civic", new[] { "CanLie" }, 0 },
		new object[] { "Not Graduation", new[] { "SeenCross", "TalkedCross" }, 0 }, new object[] { "Graduation", null, 0 },
		new object[] { "Party Ready", null, 0 }, new object[] { "Party Missing", null, 0 },
		new object[] { "At Party", new[] { "CanLie" }, 0 },
	};

	// Every conversation is found by its title and every link of it leads to a line or a choice
	// of the same conversation, each gate with as many branches as its caller's delegate returns.
	[Fact]
	public void EveryConversationIsFoundAndEveryLinkLeadsToAnEntry()
	{
		foreach (object[] c in conversations)
		{
			string name = (string)c[0];
			Dictionary<string, Delegates.BoolDelegate> conditions = null;
			if (c[1] != null)
			{
				conditions = new Dictionary<string, Delegates.BoolDelegate>();
				foreach (string key in (string[])c[1]) conditions[key] = () => true;
			}
			int gates = (int)c[2];
			Delegates.IntDelegate gate = () => 0;
			Conversation conversation = ConversationBuilder.BuildConversationWithName(name, conditions, gates > 0 ? gate : null);
			Assert.True(conversation.firstNode != null, name + ": no start");

			int gatesFound = 0;
			List<DialogueNode> open = new List<DialogueNode> { conversation.firstNode };
			HashSet<DialogueNode> done = new HashSet<DialogueNode>();
			while (open.Count > 0)
			{
				DialogueNode node = open[0];
				open.RemoveAt(0);
				if (!done.Add(node)) continue;
				Assert.True(node != null, name + ": a link leads nowhere");
				DialogueStatement statement = node as DialogueStatement;
				if (statement == null)
				{
					open.AddRange(((DialogueChoice)node).choices);
				}
				else if (statement.gateTargets != null)
				{
					Assert.Equal(gates, statement.gateTargets.Length);
					gatesFound++;
					open.AddRange(statement.gateTargets);
				}
				else if (statement.target != null)
				{
					open.Add(statement.target);
				}
			}
			Assert.True(gatesFound == (gates > 0 ? 1 : 0), name + ": gates");
		}
	}
}
