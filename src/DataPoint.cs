/*
 * Puts an interaction marker on an object: an icon drawn at its screen position while the
 * flashlight highlights it, a text box after half a second of focus, and a command menu while the
 * data-point menu key is held. Update fades alpha, lays out the rectangles and runs the menu state
 * machine, and OnGUI draws from that state. Commands reach the owning object by SendMessage
 * ("WiFi", "Used", "AttemptUseWithObject"), gated by type. Flashlight messages and trigger
 * contacts with "Flashlight"-tagged colliders set h and highlighted. While the menu is open, time
 * runs at 0.001 until release or focus loss, and the component disables itself while its renderer
 * is off screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DataPoint : MonoBehaviour 
{
	/// <summary>
	/// Decides which commands the object accepts: networking for WiFi, WiFiAndPickup and Override;
	/// Use for anything except Observe and WiFi.
	/// </summary>
	public enum Type 
	{
		Observe,
		Pickup,
		Use,
		Talk,
		WiFi,
		WiFiAndPickup,
		Override
	}
	public Type type;
	public bool useBlackIcon;
	public bool isMeaningful;
	public bool hasBeenActivated;
	public Transform parent;
	public string text;
	public string emoText;
	/// <summary>
	/// Filled by FormatText with plain and emotional segments; each call appends to it.
	/// </summary>
	private List<EmotionalString> content = new List<EmotionalString>();
	public bool showTutorial;
	public string mmDescription;
	public int mmNumber;
	public bool manualOverRide;

	private Texture2D icon;
	private Texture2D iconH;
	private Texture2D blackIcon;
	private Texture2D blackIconH;
	private Texture2D iconCancel;
	private Texture2D iconCancelH;
	private Texture2D iconUse;
	private Texture2D iconUseH;
	private Texture2D iconWiFi;
	private Texture2D iconWiFiH;
	private Texture2D ic2;
	private Texture2D ic2H;
	private Texture2D ic3;
	private Texture2D ic3H;
	private Texture2D blankIcon;
	private Texture2D blankIconH;

	private Vector3 screenPos;
	private Camera mainCam;
	private Transform trans;
	/// <summary>
	/// Width and height in pixels of the text box at 1920 wide, chosen by text length.
	/// </summary>
	private int[] smallSize = new int[] {260,110};
	private int[] medSize = new int[] {350,140};
	private int[] largeSize = new int[] {400,170};
	public bool h;
	private bool displayText;
	private Rect iconRect;
	private Rect iconRect2;
	private Rect iconRect3;
	private Rect iconRect5;

	/// <summary>
	/// How far the text box is raised above the marker, paired with the size choice.
	/// </summary>
	private int sizeOffset;
	private int[] size;

	/// <summary>
	/// Set to 0 or 1 by ActivateText to flip the box left or down near screen edges.
	/// </summary>
	private int dataXOffset;
	private int dataYOffset;

	private Rect dataRect;
	/// <summary>
	/// x is the right limit (width minus 50) and y the top limit, both in GUI pixels.
	/// </summary>
	private Vector2 ScreenMargin;

	private float pressTime;
	public float focusTime;
	public bool hovering;
	public bool highlighted;
	public bool manualHighlight;
	private float alpha;

	/// <summary>
	/// Keeps a held stick from moving the selection every frame. It re-arms only once the
	/// horizontal axis is back within 0.4 of center.
	/// </summary>
	private bool joystickDead;
	/// <summary>
	/// Menu slot: 2 is network (left), 3 cancel/read (center), 4 use (right). toolTips is read at
	/// hNumber-1, so these slots use entries 1 to 3.
	/// </summary>
	private int hNumber=3;
	private string[] toolTips = new string[] {
		"Pick Up",
		Strings.Nwork,
		Strings.Cancel,
		Strings.Interact,
		"Talk"
	};

	private int hNumberInventory;

	private bool selectionMode;
	private bool scanningInventory;

	public bool debugging;
	public bool cheatMeaningulEvent;

	public Delegates.VoidDelegate OnLookDelegate;
	public bool bypassLoc = false;
	
	void Awake()
	{
		UserData.dataPoints++;
		if(cheatMeaningulEvent)
			CheckForMeaningfulPoint();

		// Adds a 0.7×0.7×3 trigger box so the flashlight trigger can still find an object that has
		// no collider.
		if(!collider)
		{
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			box.isTrigger=true;
			box.size = new Vector3(.7f,.7f,3f);
		}
	}

	void Start()
	{
		// Text without a space is treated as a localization key; bypassLoc keeps it raw.
		if(!bypassLoc && text.Contains(" ") == false)
			text = Strings.GetLocTextWithKey(text);

		if(parent != null)
		{
			transform.parent = parent;
		}	

		ScreenMargin = new Vector2(Screen.width - 50,50);

		icon 	= (Texture2D)Resources.Load("DataIcon");
		iconH 	= (Texture2D)Resources.Load("DataIcon_H");

		if(useBlackIcon)
		{
			blackIcon 	= (Texture2D)Resources.Load("DataIconInverted");
			blackIconH 	= (Texture2D)Resources.Load("DataIconInverted_H");	
		}

		iconCancel 	= (Texture2D)Resources.Load("CancelIcon");
		iconCancelH = (Texture2D)Resources.Load("CancelIcon_H");

		iconUse 	= (Texture2D)Resources.Load("UseIcon");
		iconUseH 	= (Texture2D)Resources.Load("UseIcon_H");

		iconWiFi 	= (Texture2D)Resources.Load("WiFiIcon");
		iconWiFiH 	= (Texture2D)Resources.Load("WiFiIcon_H");

		blankIcon 			= (Texture2D)Resources.Load("BlankIcon");
		blankIconH 			= (Texture2D)Resources.Load("BlankIcon_H");

		mainCam = Camera.main;
		if(mainCam == null)
			Debug.Log("Well. daymn. Main cam was null");

		trans = transform;

		if(trans == null)
			Debug.Log("Well dayum. transform was null");

		if(text.Length < 60) {
			size = smallSize;	
			sizeOffset = 80;
		} else if(text.Length < 120) {
			size = medSize;
			sizeOffset = 115;
		} else {
			size = largeSize;
			sizeOffset = 165;
		}

		float screenWidth = Screen.width; 
		float standardWidth = 1920f;

		// Scales the box by the square root of the width ratio. At 1280 wide the factor is
		// sqrt(0.667) ≈ 0.816, so 260×110 becomes 212×90.
		float roundFactor = Mathf.Sqrt(screenWidth / standardWidth);

		size = new int[]{ 
			Mathf.RoundToInt(size[0]*roundFactor), 
			Mathf.RoundToInt(size[1]*roundFactor)
		};

		if(debugging)
		{
			displayText = true;
			this.enabled = true;
			ScanMode.inTutorial = false;
			Update();
			ActivateText();
		}

		// Starts disabled when off screen; OnBecameVisible re-enables it unless manualOverRide is
		// set.
		if(!renderer.isVisible)
		{
			this.enabled=false;
		}
	}

	/// <summary>
	/// Reselects the size by length, using the unscaled arrays rather than the resolution-scaled
	/// copy made in Start.
	/// </summary>
	public void ChangeText( string newText ) {
		text = newText;
		if(text.Length < 60) {
			size = smallSize;	
			sizeOffset = 80;
		} else if(text.Length < 120) {
			size = medSize;
			sizeOffset = 115;
		} else {
			size = largeSize;
			sizeOffset= 165;
		}
	}

	/// <summary>
	/// Splits at the first '&lt;' and its '&gt;' into up to three parts. For example, "Hi
	/// &lt;sad&gt; there" gives (false,"Hi "), (true,"sad"), (false," there"), and a text ending at
	/// '&gt;' gives only the first two.
	/// </summary>
	void FormatText()
	{
		string[] splitString = new string[] {"hi"};
		if(text.Contains("<") == true)
		{
			splitString = text.Split('<');
			if(splitString[0] != string.Empty)
			{
				content.Add(new EmotionalString(false,splitString[0]));
			}
			
			string[] sString2 = splitString[1].Split('>');
			if(sString2[1] == string.Empty)
			{
				content.Add(new EmotionalString(true,sString2[0]));
			}
			else
			{
				content.Add(new EmotionalString(true,sString2[0]));
				content.Add(new EmotionalString(false,sString2[1]));
			}
					
		}
		else
		{
			content.Add(new EmotionalString(false,this.text));
		}

	}

	void OnBecameVisible()
	{
		if(!manualOverRide)
			this.enabled=true;
	}
	void OnBecameInvisible()
	{
		this.enabled=false;
	}

	void Update () 
	{
		if(highlighted)
		{
			// Fades in at 2 per second, scaled by TimeGauge. The highlight drops once the
			// flashlight collider is inactive, unless manualHighlight holds it.
			alpha = Mathf.MoveTowards(alpha,1,TimeGauge.Gauge(Time.deltaTime * 2));
			if(!Samus.instance.flashlightColllider.activeInHierarchy && !manualHighlight)
			{
				highlighted = false;
				displayText = false;
			}
		}
		else
		{
			alpha = Mathf.MoveTowards(alpha,0,TimeGauge.Gauge(Time.deltaTime * 2));
		}

		// After 0.5 s of continuous focus the text opens once, since displayText then blocks a
		// repeat.
		if(h && focusTime + 0.5f < Time.time && !displayText)
		{
			ActivateText();

			if(	Samus.instance.controlsTutorialState == 2
			   && !TutorialMessages.main.enabled
			   && showTutorial)
				TutorialMessages.DisplayMessage(Strings.HoldToInteract);
		}

		if(alpha >0.0f && !selectionMode)
		{
			screenPos = mainCam.WorldToScreenPoint(trans.position);
			// Icon is a 20 px square centered on the point, with y flipped because GUI space grows
			// downward.
			iconRect = new Rect(screenPos.x-10,Screen.height-screenPos.y- 10,20,20);
			
			if(Inputs.GetKey(Inputs.keyDataPointMenu))
			{
				// The box sits 30 px right of the point, or moves left by its width plus 60 when
				// dataXOffset is 1. It is raised by sizeOffset+20, or 140 px less when dataYOffset
				// is 1.
				dataRect = new Rect(screenPos.x + 30 + -((	size[0]+60)*dataXOffset),
			                    	Screen.height-screenPos.y - sizeOffset - 20 + ((140)*dataYOffset),
			                    	size[0],size[1]);

				iconRect2 = new Rect(screenPos.x-10 - 50,Screen.height-screenPos.y- 10,20,20);	
				iconRect3 = new Rect(screenPos.x-10 + 50,Screen.height-screenPos.y- 10,20,20);
			}
			else
			{
				dataRect = new Rect(screenPos.x + 30 + -((	size[0]+60)*dataXOffset),
				               		Screen.height-screenPos.y - sizeOffset - 20 + ((140)*dataYOffset),
				               		size[0],size[1]);
			}

		}

		// While scanning or holding the menu key, icons grow to 41 px, with the side icons 50 px
		// to each side.
		if(Samus.state == Samus.State.Scanning || (Inputs.GetKey(Inputs.keyDataPointMenu) && h))
		{
				screenPos = mainCam.WorldToScreenPoint(trans.position);
				iconRect = new Rect(screenPos.x-20,Screen.height-screenPos.y- 20,41,41);
				iconRect2 = new Rect(screenPos.x-20 - 50,Screen.height-screenPos.y- 20,41,41);	
				iconRect3 = new Rect(screenPos.x-20 + 50,Screen.height-screenPos.y- 20,41,41);
		}


		if(!selectionMode)
		{
			if(h)
			{
				if(Inputs.GetKey(Inputs.keyDataPointMenu))
				{
					alpha=1;
					joystickDead = true;
					this.selectionMode = true;
					hNumber = 3;
					// Near-freezes the game while choosing; every exit path sets timeScale back to
					// 1.
					Time.timeScale=0.001f;

					if(Samus.instance.controlsTutorialState == 2) 
						Samus.instance.controlsTutorialState++;					
				}
			}
		}
		else
		{
			if(!scanningInventory)
			{
				
				if((Inputs.GetAxisHorizontal() < -0.5f && !joystickDead) ||
				   (Inputs.GetKeyDown(Inputs.keyLeft)))
				{
					AudioWrapper.PostEvent("UI_DataPointMenuMove",Samus.instance.gameObject);
					joystickDead=true;
					
					
					// Left cycles 3→2→4 (1 wraps to 4) and right cycles 4→2 (5 wraps to 2), so
					// only slots 2 to 4 are reachable.
					hNumber--;
					if(hNumber == 1)
					{
						hNumber = 4;
					}
				}
				
				if((Inputs.GetAxisHorizontal() > 0.5f && !joystickDead) || Inputs.GetKeyDown(Inputs.keyRight))
				{
					AudioWrapper.PostEvent("UI_DataPointMenuMove",Samus.instance.gameObject);
					joystickDead=true;

					hNumber++;
					if(hNumber == 5)
					{
						hNumber = 2;
					
					}
				}
				
				// From the use slot, pressing down enters the inventory row, but only if it holds
				// at least one item.
				if(hNumber == 4 && Inventory.inventory.Count > 0)
				{
					if((Inputs.GetAxisVertical() < -0.5f && !joystickDead) || Inputs.GetKeyDown(Inputs.keyDown))
					{
						if(!scanningInventory)
						{
							joystickDead=true;
							scanningInventory=true;
							hNumberInventory = 0;
						}
					}
				}
				
				// Releasing the key runs the selected slot: 3 toggles the text, 2 networks, 4
				// uses.
				if(Inputs.GetKeyUp(Inputs.keyDataPointMenu))
				{
					this.selectionMode = false;
					Time.timeScale = 1.0f;
					if(hNumber == 3)
						PerformCommand1();
					else if(hNumber == 2)
						PerformCommand2();
					else if(hNumber == 4)
						PerformCommand4();
				}
			}
			else
			{
				if((Inputs.GetAxisHorizontal() < -0.5f && !joystickDead) || Inputs.GetKeyDown(Inputs.keyLeft))
				{
					joystickDead=true;
					hNumberInventory--;
					// Inventory selection wraps at both ends of the list.
					if(hNumberInventory == -1)
					{
						hNumberInventory = Inventory.inventory.Count -1;
					}
				}
				
				if((Inputs.GetAxisHorizontal() > 0.5f && !joystickDead) || Inputs.GetKeyDown(Inputs.keyRight))
				{
					joystickDead=true;
					hNumberInventory++;
					if(hNumberInventory == Inventory.inventory.Count)
					{
						hNumberInventory = 0;
					}
				}
				
				if((Inputs.GetAxisVertical() > 0.5f && !joystickDead ) || Inputs.GetKeyDown(Inputs.keyUp))
				{
					if(scanningInventory)
					{
						joystickDead=true;
						scanningInventory=false;
						hNumberInventory=0;
					}
				}
				
				if(Inputs.GetKeyUp(Inputs.keyDataPointMenu))
				{
					selectionMode = false;
					scanningInventory=false;
					Time.timeScale=1.0f;
					
					// Releasing here uses the chosen item on this object. It goes to
					// InteractiveObject, then to UselessItemText's own failure line, and otherwise
					// a generic message is shown.
					Inventory.selectedItem = Inventory.inventory[hNumberInventory];
					
					if(gameObject.GetComponent<InteractiveObject>())
					{
						gameObject.SendMessage("AttemptUseWithObject");
						
					}
					else if(gameObject.GetComponent<UselessItemText>())
					{
						UselessItemText uiText = gameObject.GetComponent<UselessItemText>();
						if(!uiText.AtteptToDisplayFailureString())
						{
							OnScreenMessages.ShowText(Strings.thatDoesntWork);
						}
					}
					else
					{
						OnScreenMessages.ShowText(Strings.thatDoesntWork);
					}
				}
			}
			
			if(joystickDead && Mathf.Abs(Inputs.GetAxisHorizontal()) < 0.4f)
			{
				joystickDead = false;
			}
		}
	}

	/// <summary>
	/// Toggles the text box: opens it through ActivateText, or hides it if it is already shown.
	/// </summary>
	void PerformCommand1()
	{
		if(!displayText)
		{
			ActivateText();
		}
		else
		{
			displayText = false;
		}
	}

	void PerformCommand2()
	{
		// Only networkable types forward "WiFi"; others show a message that depends on whether
		// networking is unlocked.
		if(type == Type.WiFi || type == Type.WiFiAndPickup || type == Type.Override)
		{
			AudioWrapper.PostEvent("Player_Network",Samus.instance.gameObject);
			gameObject.SendMessage("WiFi");
		}
		else
		{
			if(UserData.canWiFi)
			{
				OnScreenMessages.ShowText(Strings.iCantInterface);
			}
			else
			{
				BlurryTextWriter.instance.WriteLine(1,Strings.networkInterfaceDisabled,true);
			}
		}
	}

	void PerformCommand3()
	{
		if(type == Type.WiFiAndPickup || type == Type.Pickup || type == Type.Override)
		{
			gameObject.SendMessage("ItemPickedUp");
		}
		else
		{
			OnScreenMessages.ShowText(Strings.iCant);
		}
	}

	void PerformCommand4()
	{
		if(type == Type.Observe || type == Type.WiFi)
		{
			OnScreenMessages.ShowText(Strings.iCant);
		}
		else
		{
			AudioWrapper.PostEvent("Player_Use",Samus.instance.gameObject);
			gameObject.SendMessage("Used");

		}
	}

	void PerformCommand5()
	{
		if(type == Type.Talk || type == Type.Override)
		{
			gameObject.SendMessage("Talk");
		}
		else
		{
			OnScreenMessages.ShowText(Strings.iCant);
		}
	}

	void ActivateMenu()
	{
		if(displayText)
			displayText = false;

	}

	void ActivateText()
	{
		AudioWrapper.PostEvent("Player_ReadDataPoint",gameObject);

			
		// Called at most once, since it is cleared after the first look.
		if(OnLookDelegate != null)
		{
			OnLookDelegate();
			OnLookDelegate = null;
		}

		dataXOffset=0;
		dataYOffset=0;	
	
		// Counts the point as found only the first time. CheckForMeaningfulPoint shares this flag,
		// so whichever runs first is the only one to count.
		if(!hasBeenActivated)
		{
			hasBeenActivated = true;
			UserData.dataPointsFound++;
			BlurryTextWriter.instance.FoundDataPoint();
		}

		// Flips the box left if it would cross the right margin, and down if the point is within
		// 75 px of the top margin.
		if(screenPos.x + size[0] > ScreenMargin.x)
		{
			dataXOffset=1;
		}
		if(Screen.height-screenPos.y - 75 < ScreenMargin.y)
		{
			dataYOffset=1;
		}
		displayText = true;
	}

	void CheckForMeaningfulPoint()
	{
		if(!hasBeenActivated && isMeaningful)
		{
			hasBeenActivated=true;
			UserData.meaningfulPointsFound++;
			Inventory.meaningfulMoments.Add(mmNumber,new MeaningfulMoment(mmNumber,mmDescription)); 
			BlurryTextWriter.instance.FoundMeaningfulPoint();
		}
	}

	void FlashLightFocus()
	{
		focusTime = Time.time;
		h = true;
	}

	void FlashLightUnFocus()
	{
		// Losing focus closes the menu and sets timeScale back to 1.
		if(selectionMode)
		{
			selectionMode = false;
			Time.timeScale = 1.0f;
			// Zeroing alpha hides the icon at once instead of fading it out.
			alpha = 0.0f;
		}
		h = false;
	}

	void FlashLightSwitchedOff()
	{
		h = false;
		highlighted=false;
		displayText=false;
	}

	void OnTriggerEnter(Collider other)
	{
		// Flashlight contact highlights the point; leaving it, in OnTriggerExit, also closes the
		// text.
		if(other.collider.tag == "Flashlight")
		{
			highlighted = true;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.collider.tag == "Flashlight")
		{
			highlighted = false;
			displayText=false;

		}
	}

	void OnGUI()
	{
		if(alpha > 0.0f)
		{
			GUI.skin = GlobalGUI.mainSkin;
			GUI.color = new Color(1,1,1,alpha);

			if(Inputs.GetKey(Inputs.keyDataPointMenu) && selectionMode)
			{
				if(!scanningInventory)
				{
					
					// Tooltip x is screenPos.x − 80 + (hNumber−1)·50, so slot 3 puts it at
					// screenPos.x + 20.
					GUI.Label(new Rect(screenPos.x -20-60 +((hNumber-1) * 50) ,Screen.height-screenPos.y + 20,Screen.width*0.5f,Screen.height * 0.1f),
							toolTips[hNumber-1], "TextBlueLeftMedium");
				}
				if(hNumber != 3)
				{
					GUI.DrawTexture(iconRect,iconCancel);
				}
				else
				{
					GUI.DrawTexture(iconRect,iconCancelH);
				}
				
				if(hNumber != 2)
				{
					GUI.DrawTexture(iconRect2,iconWiFi);
				}
				else
				{
					GUI.DrawTexture(iconRect2,iconWiFiH);
				}
				
				if(hNumber != 4)
				{
					GUI.DrawTexture(iconRect3,iconUse);
				}
				else
				{
					if(!scanningInventory)
					{
						
						
						GUI.DrawTexture(iconRect3, iconUseH);
						
						// Half the spacing per extra item centers the row under the use icon. With
						// 3 items totalWidth is 50, so items land at x−20, x+30 and x+80, the
						// middle one aligned with the use icon.
						int totalWidth = 0;
						if(Inventory.inventory.Count > 1) 
						{
							totalWidth = (Inventory.inventory.Count - 1) * (50 / 2);	
						}
						
						
						if(Inventory.inventory.Count > 0)
						{
							for(int i = 0; i < Inventory.inventory.Count;i++)
							{
								GUI.DrawTexture(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                     			Screen.height-screenPos.y- 20 + 50,
						                     			41,41),
						                				Inventory.inventory[i].inventoryImage);
								
								// Draws the blank frame over each item image; the selected item
								// below gets the highlighted frame instead.
								GUI.DrawTexture(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                     			Screen.height-screenPos.y- 20 + 50,
						                     			41,41),
						                				blankIcon);
								
							}
						}
					}
					else
					{
						GUI.DrawTexture(iconRect3,iconUse);
						
						int totalWidth = 0;
						if(Inventory.inventory.Count > 1) 
						{
							totalWidth = (Inventory.inventory.Count - 1) * (50 / 2);	
						}
						
						for(int i = 0; i < Inventory.inventory.Count;i++)
						{
							if(i != hNumberInventory)
							{
								GUI.DrawTexture(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                     			Screen.height-screenPos.y- 20 + 50,
						                     			41,41),
						                				Inventory.inventory[i].inventoryImage);
								
								GUI.DrawTexture(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                     			Screen.height-screenPos.y- 20 + 50,
						                     			41,41),
						                				blankIcon);
								
							}
							else
							{
								GUI.DrawTexture(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                     			Screen.height-screenPos.y- 20 + 50,
						                     			41,41),
						                				Inventory.inventory[i].inventoryImage);
								
								GUI.DrawTexture(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                     			Screen.height-screenPos.y- 20 + 50,
						                     			41,41),
						                				blankIconH);
								
								
								// Only the selected item shows its description, one row below its
								// icon.
								GUI.Label(new Rect(	screenPos.x-20 + 50 - totalWidth + i * 50,
						                   			Screen.height-screenPos.y + 20 + 50,
						                   			Screen.width*0.5f,Screen.height * 0.1f),
						          			Inventory.inventory[i].description, "TextBlueLeftMedium");
							}
						}
					}
				}
			}
			else
			{
				if(!h)
				{
					if(!useBlackIcon)
					{
						GUI.DrawTexture(iconRect,icon);
					}
					else
					{
						GUI.DrawTexture(iconRect,blackIcon);
					}
				}
				else
				{
					if(!useBlackIcon)
					{
						GUI.DrawTexture(iconRect,iconH);
					}
					else
					{
						GUI.DrawTexture(iconRect,blackIconH);
					}
				}

			}
			
			// The text box is hidden while the player is in an NIS.
			if(displayText 
			   && Samus.state != Samus.State.NIS)
			{
				
				GUI.Label(dataRect,string.Empty,"DataPointWindow");
				GUI.Label(dataRect, 
				          text,
					      "DataPointWindowText");

			}
		}

	}
}
