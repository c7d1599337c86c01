/*
 * Builds a Conversation graph from the ChatMapper XML export stored in Resources, in two passes.
 * The first pass turns each dialog entry of the named conversation into a DialogueStatement, a
 * chain of them when its text is split with " | ", or a DialogueChoice. Each node is keyed by
 * entry id and records the ids its outgoing links point at. The second pass resolves those ids
 * into target, gateTargets and choice slots, and picks the first node from the start entry's link.
 * The shorter overloads pass null for the delegates they omit.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class ConversationBuilder{
	
	/// <summary>
	/// Parsed on the first build and reused by later calls.
	/// </summary>
	public static XmlDocument xmldoc;
	
	public static Conversation BuildConversationWithName(string conversationName){
		return BuildConversationWithName(conversationName, null, null);
	}
	
	public static Conversation BuildConversationWithName(string conversationName, Delegates.IntDelegate intDel){
		return BuildConversationWithName(conversationName,null,intDel);
	}
	
	public static Conversation BuildConversationWithName(string conversationName, Dictionary<string,Delegates.BoolDelegate> delegates){
		return BuildConversationWithName(conversationName,delegates,null);
	}
		
	/// <summary>
	/// Both delegate arguments may be null. Any entry whose ConditionsString names a check needs
	/// that name in the delegates dictionary, and any statement with more than one outgoing link
	/// receives intDel as its gateCheck.
	/// </summary>
	public static Conversation	BuildConversationWithName(string conversationName, Dictionary<string, Delegates.BoolDelegate> delegates, Delegates.IntDelegate intDel){
		if(xmldoc == null){
			TextAsset textAsset = Resources.Load("ChatMapperConversations") as TextAsset;
			xmldoc = new XmlDocument();		
			xmldoc.LoadXml(textAsset.text);
		}
		
		XmlElement rootElement = xmldoc.DocumentElement;
			
		Conversation conversation = new Conversation();
		// Matches the conversation any of whose fields has a value equal to the name; a name that
		// matches none leaves conversationNode null, and the loop below then throws.
		XmlNode conversationNode = rootElement.SelectSingleNode("Assets/Conversations/Conversation[Fields/Field[Value='" + conversationName + "']]");
		// Text and sound keys use underscores: for a conversation named "Lab Intro", entry 5 reads
		// its text under "Lab_Intro_5".
		conversationName = conversationName.Replace(' ', '_');
		string firstNodeIndex = string.Empty;
		XmlNode dialogNode;
		Dictionary<string, DialogueNode> dialogueNodes =  new Dictionary<string, DialogueNode>();
		XmlNode conditional;
			
		//get all of the dialong boxes
		foreach(XmlNode xmlNode in conversationNode.SelectNodes("DialogEntries/DialogEntry")){
			// The first attribute serves as the entry id. Entry "0" is the start entry and only
			// supplies the id of the first real node.
			if(xmlNode.Attributes[0].Value != "0"){
				// Entries without a Dialogue Text field become choice menus, handled in the else
				// branch below.
				if(xmlNode.SelectSingleNode("Fields/Field[Title='Dialogue Text']/Value") != null){
					//get conditionals for visibility and accessibilty
					conditional = xmlNode.SelectSingleNode("ConditionsString");
					string visString= string.Empty;
					string accessString=string.Empty;
					string sharingString=string.Empty;
					if(conditional != null){
						string conditionalString = conditional.InnerText;
						// Conditions have the form Kind:delegateName, and at most two parts split
						// by ';' are read. For example, "Vis:A;Access:B" sets visString to A and
						// accessString to B; a part with any other kind is ignored.
						if(conditionalString.Contains(";")){
							string[] conditionalSplit = conditionalString.Split(';');
							string[] perCond = conditionalSplit[0].Split(':');
							if(perCond[0] == "Vis"){
								visString = perCond[1];
							}else if(perCond[0] == "Access"){
								accessString = perCond[1];
							}else if(perCond[0] == "Shared"){
								sharingString = perCond[1];
							}
							string[] perCond2 = conditionalSplit[1].Split(':');
							if(perCond2[0] == "Vis"){
								visString = perCond2[1];
							}else if(perCond2[0] == "Access"){
								accessString = perCond2[1];
							}else if(perCond2[0] == "Shared"){
								sharingString = perCond2[1];
							}
						}else{
							string[] perCond = conditionalString.Split(':');
							if(perCond[0] == "Vis"){
								visString = perCond[1];
							}else if(perCond[0] == "Access"){
								accessString = perCond[1];
							}else if(perCond[0] == "Shared"){
								sharingString = perCond[1];
							}
						}
					}
					//get text
					string menuText = string.Empty;
					bool isPlayer = false;
					string dialogText = xmlNode.SelectSingleNode("Fields/Field[Title='Dialogue Text']/Value").InnerText;
					// Actor "1" marks the player. The actor number minus one becomes avatarNumber,
					// so actor 1 uses avatar 0.
					if(xmlNode.SelectSingleNode("Fields/Field[Title='Actor']/Value").InnerText == "1"){
						isPlayer = true;
					}
					// The XML menu text only signals that a label exists; the label itself is
					// looked up later under the entry key plus "_abrv".
					if(xmlNode.SelectSingleNode("Fields/Field[Title='Menu Text']/Value").InnerText != string.Empty){
						menuText = xmlNode.SelectSingleNode("Fields/Field[Title='Menu Text']/Value").InnerText;
					}
					dialogNode = xmlNode.SelectSingleNode("Fields/Field[Title='Parenthetical']");
						
					//dialog without breaks
					if(!dialogText.Contains("|")){
						// Placeholder text "..." and empty text are kept as written; anything else
						// is replaced by the localized string for conversationName_entryId.
						if(dialogText != "..." && dialogText != string.Empty){
							dialogText = Strings.GetConvoTextWithKey(conversationName + "_" + xmlNode.Attributes[0].Value);
							Debug.Log("Got text : " + dialogText);
						}
						
						// '#' is replaced by the level 2 merit count, so "You have # points" with
						// 12 points becomes "You have 12 points".
						if(dialogText.Contains("#")){
							dialogText = dialogText.Replace("#", UserData.level2MeritPoints.ToString());
						}

						DialogueStatement statement;
						if(menuText != string.Empty){
							menuText = Strings.GetConvoTextWithKey(conversationName + "_" + xmlNode.Attributes[0].Value + "_abrv");
							statement = new DialogueStatement(menuText,dialogText);
						}else{
							statement = new DialogueStatement(dialogText,isPlayer);
						}

						if(isPlayer)
							statement.player = true;
						// The sound file shares the text key, while pause-only lines get "PAUSE".
						// This check looks at the text after the lookup.
						if(dialogText != "..." && dialogText != string.Empty && dialogText != "... ..."){
								statement.soundFile = conversationName + "_" + xmlNode.Attributes[0].Value;
						}else{
							statement.soundFile = "PAUSE";
						}


							
						XmlNodeList outgoingLinks = xmlNode.SelectNodes("OutgoingLinks/Link");
						statement.avatarNumber = int.Parse(xmlNode.SelectSingleNode("Fields/Field[Title='Actor']/Value").InnerText) - 1;
						
						if(outgoingLinks.Count == 0){
						}else{
							// Only ids are stored here because the target nodes may not exist yet;
							// the second pass turns them into references. Link attribute 3 is read
							// as the destination entry id.
							statement.desiredTargetNumbers = new string[outgoingLinks.Count];
							for(int i = 0; i < outgoingLinks.Count; i++){
								statement.desiredTargetNumbers[i] = outgoingLinks[i].Attributes[3].Value;
							}			
						}
						
						if(dialogNode.SelectSingleNode("Value").InnerText != string.Empty){
							statement.callBackMethod = dialogNode.SelectSingleNode("Value").InnerText;
						}
						
						// A name missing from the dictionary throws KeyNotFoundException, and a
						// null dictionary throws NullReferenceException.
						if(visString != string.Empty){
							statement.visibilityCheck = delegates[visString];
						}
						
						if(accessString != string.Empty){
							statement.accessibilityCheck = delegates[accessString];
						}
						
						if(sharingString != string.Empty){
							statement.shareCheck = delegates[sharingString];
						}
						
						dialogueNodes[xmlNode.Attributes[0].Value] = statement;
					}else{ //dialog broken
						// Segments are built from last to first so that each segment's next node
						// is already in the dictionary. For entry 7 with "A | B | C", key 7_2 gets
						// the outgoing links, 7_1 targets 7_2, and 7 targets 7_1. The first
						// segment keeps the plain id, so links from other entries still reach it.
						string[] splitDialog = dialogText.Split(new string[]{" | "},StringSplitOptions.None);
						
						for(int i = splitDialog.Length - 1; i >= 0; i--){
							string textToUse;

							string soundFile = null;

							// Segment 0 uses the entry's own key and segment i uses key_i.
							// Placeholder or empty segments keep their text and fall back to
							// "PAUSE".
							if(splitDialog[i] != "..." && splitDialog[i] != string.Empty){
								if(i == 0){
									textToUse = Strings.GetConvoTextWithKey(conversationName + "_" + xmlNode.Attributes[0].Value);
									soundFile = conversationName + "_" + xmlNode.Attributes[0].Value;
								}else{
									textToUse = Strings.GetConvoTextWithKey(conversationName + "_" + xmlNode.Attributes[0].Value + "_" + (i));
									soundFile = conversationName + "_" + xmlNode.Attributes[0].Value  +"_" + (i);
								}
							}else{
								textToUse = splitDialog[i];
							}
							
							DialogueStatement brokenStatment;
							
							brokenStatment = new DialogueStatement(textToUse,isPlayer);
							brokenStatment.avatarNumber = int.Parse(xmlNode.SelectSingleNode("Fields/Field[Title='Actor']/Value").InnerText) - 1;

							if(soundFile != null){
								brokenStatment.soundFile = soundFile;
							}else{
								brokenStatment.soundFile = "PAUSE";
							}
							
							if(isPlayer)
								brokenStatment.player = true;
							
							// Only the first segment carries a menu label, callback and
							// conditions. When a label exists, the object built above is replaced.
							if(i == 0){
								if(menuText != string.Empty){
									menuText = Strings.GetConvoTextWithKey(conversationName + "_" + xmlNode.Attributes[0].Value + "_abrv");
									brokenStatment = new DialogueStatement(menuText,textToUse);

									brokenStatment.avatarNumber = int.Parse(xmlNode.SelectSingleNode("Fields/Field[Title='Actor']/Value").InnerText) - 1;
									
									if(soundFile != null){
										brokenStatment.soundFile = soundFile;
									}else{
										brokenStatment.soundFile = "PAUSE";
									}
									
									if(isPlayer)
										brokenStatment.player = true;
								}
								
								// Needs at least two segments, since key id_1 must already have
								// been stored by an earlier iteration.
								brokenStatment.target = dialogueNodes[xmlNode.Attributes[0].Value + "_1"];
								if(dialogNode.SelectSingleNode("Value").InnerText != string.Empty){
									brokenStatment.callBackMethod = dialogNode.SelectSingleNode("Value").InnerText;
								}
								
								if(visString != string.Empty){
									brokenStatment.visibilityCheck = delegates[visString];
								}
								
								if(accessString != string.Empty){
									brokenStatment.accessibilityCheck = delegates[accessString];
								}
								
								if(sharingString != string.Empty){
									brokenStatment.shareCheck = delegates[sharingString];
								}
								dialogueNodes[xmlNode.Attributes[0].Value] = brokenStatment;
							}else if(i == splitDialog.Length - 1){
								XmlNodeList outgoingLinks = xmlNode.SelectNodes("OutgoingLinks/Link");
								dialogueNodes[xmlNode.Attributes[0].Value + "_" + i] = brokenStatment;
								// Only the first two links are copied. With no links,
								// desiredTargetNumbers stays unset and the segment's target stays
								// null.
								if(outgoingLinks.Count == 1){
									brokenStatment.desiredTargetNumbers = new string[]{outgoingLinks[0].Attributes[3].Value};
								}else if(outgoingLinks.Count == 2){
									brokenStatment.desiredTargetNumbers = new string[]{outgoingLinks[0].Attributes[3].Value,outgoingLinks[1].Attributes[3].Value};
								}
							}else{
								brokenStatment.target = dialogueNodes[xmlNode.Attributes[0].Value + "_" + (i + 1)];
								dialogueNodes[xmlNode.Attributes[0].Value + "_" + i] = brokenStatment;
							}
						}
					}
				}else{
					// Choice slots start empty and are filled in the second pass, in link order.
					XmlNodeList choiceLinks = xmlNode.SelectNodes("OutgoingLinks/Link");
					string[] choiceStrings = new string[choiceLinks.Count]; 
					for(int i = 0; i < choiceLinks.Count; i++){
						choiceStrings[i] = choiceLinks[i].Attributes[3].Value;
					}
					DialogueChoice choice = new DialogueChoice(new DialogueStatement[ choiceStrings.Length]);
					choice.desiredTargetNumbers = choiceStrings;
					dialogueNodes[xmlNode.Attributes[0].Value] = choice;
				}
			}else{
				XmlNodeList firstNodeLink = xmlNode.SelectNodes("OutgoingLinks/Link");
				// Only the first link of the start entry is followed.
				firstNodeIndex = firstNodeLink[0].Attributes[3].Value;
			}
		}
		
		Dictionary<string, DialogueNode> conversationHolder = new Dictionary<string, DialogueNode>();
		//connect all of the nodes via desired targets
		foreach(KeyValuePair<string,DialogueNode> kvp in dialogueNodes){
			// This is an exact type test, so anything not exactly a DialogueStatement is handled
			// as a DialogueChoice.
			if(kvp.Value.GetType() == typeof(DialogueStatement)){
				// Statements that already have a target, which means every split segment except
				// the last, are left as they are.
				if(kvp.Value.target == null && kvp.Value.desiredTargetNumbers != null){
					DialogueStatement statement = kvp.Value as DialogueStatement;
					// The first link becomes the default target. With several links, all of them
					// go into gateTargets and intDel is stored as gateCheck.
					statement.target = dialogueNodes[statement.desiredTargetNumbers[0]];
					if(statement.desiredTargetNumbers.Length > 1){
						statement.gateTargets = new DialogueNode[statement.desiredTargetNumbers.Length];
						for(int i = 0; i < kvp.Value.desiredTargetNumbers.Length; i++){
							statement.gateTargets[i] = dialogueNodes[statement.desiredTargetNumbers[i]];
						}
						statement.gateCheck = intDel;
					}
					Debug.Log("adding  statment to dictionary");
					conversationHolder[kvp.Key] = statement;
				}
			}else{
				DialogueChoice choice = kvp.Value as DialogueChoice;
				
				for(int i = 0; i < choice.choices.Length; i++){
					// The as cast yields null for a slot whose link leads to another choice, and
					// an id missing from the dictionary throws.
					choice.choices[i] = dialogueNodes[choice.desiredTargetNumbers[i]] as DialogueStatement;
				}
				conversationHolder[kvp.Key] = choice;
			}
			
			// The first node is found by key, so for a split entry it is the first segment.
			if(kvp.Key == firstNodeIndex){
				conversation.firstNode = kvp.Value;
			}
		} 
			
		//Got to go back through and add the new targets that weren't in the dictionary before (statements and choices)
		
		foreach(KeyValuePair<string,DialogueNode> kvp in conversationHolder){
			Debug.Log("adding entry ");
			if(kvp.Value.GetType() == typeof(DialogueStatement)){
				Debug.Log("entry was : " + (kvp.Value as DialogueStatement).statement);
			}
			dialogueNodes[kvp.Key] = kvp.Value;
		}
		
	
		return conversation;
	}
}
