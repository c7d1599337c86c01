/*
 * Keeps the active control scheme and the KeyCode and axis bindings for each game action in static
 * fields, and answers input queries against them. A Configure method writes the bindings and
 * right-stick axis names, then calls SetIcons. SetIcons fills the on-screen prompt strings and
 * controller icons and has Strings rebuild its tutorial text. Query methods branch on controlType,
 * so Init or another Configure call has to run first; until then the KeyCode fields hold
 * KeyCode.None. DidPressFire, DidReleaseFire and IsHoldingCrouch keep state in firePressed and
 * crouchActive between calls, so they are meant to be polled once per frame.
 */
using UnityEngine;

//**
// Inputs.cs manages all of the control input from the player
// It supports both a Windows controller and the Windows keyboard and mouse
// It mostly wraps the Unity input mapping system and sets the button prompts for each control type
//**
public class Inputs 
{
	/// <summary>
	/// ConfigureForWindows and ConfigureForKeyboardMouse are the only methods here that assign
	/// controlType; the Xbox and PS3 values are only tested by the queries.
	/// </summary>
	public enum ControlType {WindowsController, WindowsKeyboard, WiiU, Xbox, PS3};
	public static ControlType controlType;

	//Default PC control definition
	private static KeyCode keyA = KeyCode.JoystickButton0;
	private static KeyCode keyB = KeyCode.JoystickButton1;
	private static KeyCode keyX = KeyCode.JoystickButton2;
	private static KeyCode keyY = KeyCode.JoystickButton3;
	private static KeyCode keyLB = KeyCode.JoystickButton4;
	private static KeyCode keyRB = KeyCode.JoystickButton5;
	private static KeyCode keyXboxBack = KeyCode.JoystickButton6;
	private static KeyCode keyStart = KeyCode.JoystickButton7;
	private static KeyCode keyXboxJoyRightDown = KeyCode.JoystickButton9;
	private static string rightHorizontalAxisXbox = "RightHorizontalXbox";
	private static string rightVerticalAxisXbox = "RightVerticalXbox";

	//PS3 Joystick button names
	private static KeyCode keyCross = KeyCode.JoystickButton2;
	private static KeyCode keyL1 = KeyCode.JoystickButton4;
	private static KeyCode keyR1 = KeyCode.JoystickButton5;
	private static KeyCode keyL2 = KeyCode.JoystickButton6;
	private static KeyCode keyR2 = KeyCode.JoystickButton7;
	private static KeyCode keyPS3Select = KeyCode.JoystickButton8;
	private static KeyCode keyPS3Start = KeyCode.JoystickButton9;
	private static string rightHorizontalAxisPS3 = "RightHorizontalPS3";
	private static string rightVerticalAxisPS3 = "RightVerticalPS3";
			
	//Public definitions for button mapping that we can run tests on
	public static Texture2D keyMoveIcon;
	public static string keyMoveString;
	public static Texture2D keyStairsUpIcon;
	public static string keyStairsUpString;
	public static Texture2D keyStairsDownIcon;
	public static string keyStairsDownString;
	public static KeyCode keyRecharge;
	public static Texture2D keyRechargeIcon;
	public static string keyRechargeString;
	public static KeyCode keyDraw;
	public static Texture2D keyDrawIcon;
	public static string keyDrawString;
	public static KeyCode keyFire;
	public static Texture2D keyFireIcon;
	public static string keyFireString;
	public static KeyCode keyHide;
	public static Texture2D keyHideIcon;
	public static string keyHideString;
	public static KeyCode keyJump;
	public static Texture2D keyJumpIcon;
	public static string keyJumpString;
	public static KeyCode keyCrouch;
	public static Texture2D keyCrouchIcon;
	public static string keyCrouchString;
	public static KeyCode keyFlashlight;
	public static Texture2D keyFlashlightIcon;
	public static string keyFlashlightString;
	public static KeyCode keyDrop;
	public static Texture2D keyDropIcon;
	public static string keyDropString;
	public static KeyCode keySlide;
	public static Texture2D keySlideIcon;
	public static string keySlideString;
	public static KeyCode keyClimb;
	public static Texture2D keyClimbIcon;
	public static string keyClimbString;
	public static KeyCode keyVault;
	public static Texture2D keyVaultIcon;
	public static string keyVaultString;
	public static KeyCode keyCoverAim;
	public static Texture2D keyCoverAimIcon;
	public static string keyCoverAimString;
	public static KeyCode keySprint;
	public static Texture2D keySprintIcon;
	public static string keySprintString;
	public static KeyCode keyTakeDown;
	public static Texture2D keyTakeDownIcon;
	public static string keyTakeDownString;
	public static KeyCode keyScanMode;
	public static Texture2D keyScanModeIcon;
	public static string keyScanModeString;
	public static KeyCode keyActivate;
	public static Texture2D keyActivateIcon;
	public static string keyActivateString;
	public static KeyCode keyBack;
	public static Texture2D keyBackIcon;
	public static string keyBackString;
	public static KeyCode keyDataPointMenu;
	public static Texture2D keyDataPointMenuIcon;
	public static string keyDataPointMenuString;
	public static KeyCode keyMoveDialogue;
	public static Texture2D keyMoveDialogueIcon;
	public static string keyMoveDialogueString;
	public static KeyCode keyStatusScreen;
	public static Texture2D keyStatusScreenIcon;
	public static string keyStatusScreenString;
	public static KeyCode keyVerticalCover;
	public static Texture2D keyVerticalCoverIcon;
	public static string keyVerticalCoverString;
	public static KeyCode keyJackOut;
	public static Texture2D keyJackOutIcon;
	public static string keyJackOutString;

	/// <summary>
	/// Set only by ConfigureForKeyboardMouse; GetAxisVertical reads keyUp and keyDown whenever the
	/// controller scheme is not active.
	/// </summary>
	public static KeyCode keyLeft;
	public static KeyCode keyRight;
	public static KeyCode keyUp;
	public static KeyCode keyDown;

	public static KeyCode keyPuzzleRotateLeft;
	public static KeyCode keyPuzzleRotateRight;

	public static string axisRightVertical;
	public static string axisRightHorizontal;

	/// <summary>
	/// Compared against the absolute right-stick value: 0.2 is ignored, 0.3 starts aiming.
	/// </summary>
	public static float joystickDeadZone = 0.25f;
	/// <summary>
	/// Latch for the analog trigger, so DidPressFire reports one press per pull instead of every
	/// frame the trigger is down.
	/// </summary>
	public static bool firePressed;

	public static bool camoPressed;
	/// <summary>
	/// Keyboard crouch state carried between IsHoldingCrouch calls.
	/// </summary>
	static bool crouchActive = false;
	
	/// <summary>
	/// Starts in the controller scheme; GetSelectKeyAndSetInputType can switch it later.
	/// </summary>
	public static void Init()
	{
		ConfigureForWindows();
	}
	
	static void ConfigureForXbox()
	{	
		
	}
	
	/// <summary>
	/// Re-applies the current scheme, so bindings, prompt strings and tutorial text are all written
	/// again; Xbox and PS3 match no branch and nothing changes.
	/// </summary>
	public static void RebuildAllStrings()
	{
		if(controlType == ControlType.WindowsKeyboard)
		{
			ConfigureForKeyboardMouse();
			return;
		}
		
		if(controlType == ControlType.WindowsController)
		{
			ConfigureForWindows();
			return;
		}
		
		if(controlType == ControlType.WiiU)
		{
			ConfigureForWiiU();
			return;
		}
	}
	
	/// <summary>
	/// Several actions share one button; for example, A is jump, climb, vault, activate and
	/// dialogue, so the calling code's context decides which one applies. keyVerticalCover copies
	/// keyHide's value at this point, so keyHide must be assigned above it.
	/// </summary>
	public static void ConfigureForWindows()
	{		
		controlType = ControlType.WindowsController;
		
		keyFire = keyRB;
		keyHide = keyLB;
		keyJump = keyA;
		keyFlashlight = keyXboxJoyRightDown;
		keyRecharge = keyY;
		keyDrop = keyB;
		keySlide = keyB;
		keyClimb = keyA;
		keyVault = keyA;
		keyTakeDown = keyY;
		keyScanMode = keyXboxBack;
		keyBack = keyB;
		keyActivate = keyA;
		keyDataPointMenu = keyRB;
		keyVerticalCover = keyHide;
		keyPuzzleRotateLeft = keyLB;
		keyPuzzleRotateRight = keyRB;
		keyJackOut = keyB;
		keyMoveDialogue = keyA;
		keyStatusScreen = keyStart;	

		// Axis names must exist in Unity's Input Manager; Input.GetAxis throws for a name that is
		// not set up.
		axisRightVertical = rightVerticalAxisXbox;
		axisRightHorizontal = rightHorizontalAxisXbox;
	
		SetIcons();
	}
	
	/// <summary>
	/// Space also covers jump, climb, vault, activate and dialogue, and S is both keyDown and
	/// keyDrop. keyFire is Mouse0, though DidPressFire and DidReleaseFire check mouse button 0
	/// directly.
	/// </summary>
	public static void ConfigureForKeyboardMouse()
	{
		controlType = ControlType.WindowsKeyboard;
		
		keyFire = KeyCode.Mouse0;
		keyRecharge = KeyCode.R;
		keyFlashlight = KeyCode.F;
		keyHide = KeyCode.E;
		keyJump = KeyCode.Space;
		keyUp = KeyCode.W;
		keyDown = KeyCode.S;
		keyLeft = KeyCode.A; 
		keyRight = KeyCode.D;
		keyDrop = KeyCode.S;
		keyCrouch = KeyCode.LeftControl;
		keyClimb = KeyCode.Space;
		keyVault = KeyCode.Space;		
		keyTakeDown = KeyCode.F;
		keyBack = KeyCode.Escape;
		keyActivate = KeyCode.Space;
		keyDataPointMenu = KeyCode.LeftShift;
		keyVerticalCover = KeyCode.E;
		keyMoveDialogue = KeyCode.Space;
		keyStatusScreen = KeyCode.Escape;
		keyJackOut = KeyCode.Backspace;

		// The Xbox right-stick axis names stay bound in keyboard mode, so GetRightAxisHorizontal
		// and GetRightAxisVertical still read those axes.
		axisRightVertical = rightVerticalAxisXbox;
		axisRightHorizontal = rightHorizontalAxisXbox;
		
		SetIcons();
	}
	
	public static void ConfigureForWiiU()
	{
	}
	
	public static void PrintDictionary()
	{
	}
	
	/// <summary>
	/// Writes PS3 bindings and axis names but leaves controlType unchanged, so SetIcons runs for
	/// whatever scheme was already set.
	/// </summary>
	static void ConfigureForPS3()
	{
		keyDraw = keyL1;
		keyFire = keyR1;
		keyHide = keyL2;
		keyJump = keyA;
		keyCrouch = keyB;
		keyFlashlight = keyY;
		keyDrop = keyB;
		keySlide = keyB;
		keyClimb = keyA;
		keyVault = keyA;
		keyCoverAim = keyL1;
		keySprint = keyR2;
		keyTakeDown = keyY;
		keyScanMode = keyPS3Select;
		keyBack = keyB;
		keyActivate = keyX;
		keyDataPointMenu = keyR2;
		keyVerticalCover = keyHide;
		keyPuzzleRotateLeft = keyLB;
		keyPuzzleRotateRight = keyRB;
		keyMoveDialogue = keyCross;
		keyStatusScreen = keyPS3Start;
		

		axisRightVertical = rightVerticalAxisPS3;
		axisRightHorizontal = rightHorizontalAxisPS3;
		
		SetIcons();
		
	}
	
	/// <summary>
	/// Uses GetKeyDown, so it returns true only on the frame a key goes down. Keyboard keys are
	/// checked first: if Space and A go down in the same frame, the keyboard wins. With neither
	/// pressed it returns false and changes nothing.
	/// </summary>
	public static bool GetSelectKeyAndSetInputType()
	{	
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
		{
			ConfigureForKeyboardMouse();
			return true;
		}

		if(Input.GetKeyDown(keyA))
		{
			ConfigureForWindows();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// On a controller, either right-stick axis past the dead zone counts: a horizontal value of
	/// -0.4 gives 0.4 &gt; 0.25, so the result is true. On keyboard, holding the right mouse button
	/// aims. Any other scheme returns false.
	/// </summary>
	public static bool ShouldBeAimingWeapon()
	{
		if(controlType == ControlType.WindowsController)
		{
			if(Mathf.Abs(Input.GetAxis(axisRightHorizontal)) > joystickDeadZone ||
				Mathf.Abs(Input.GetAxis(axisRightVertical)) > joystickDeadZone)
			{
				return true;
			}
		} 
		else if(controlType == ControlType.WindowsKeyboard)
		{		
			if(Input.GetMouseButton(1))
			{
				return true;
			}
			return false;
		}
		return false;
	}
	
	/// <summary>
	/// Triggers are analog axes, so anything above 0.1 counts as held. Only the WindowsController
	/// scheme is read; every other scheme returns false.
	/// </summary>
	public static bool IsHoldingLeftTrigger()
	{
		switch(controlType)
		{
		case ControlType.WindowsController:
			if(Input.GetAxis("LeftTriggerXbox") > 0.1f)
			{
				return true;
			}
			break;
		}
		return false;
	}
	
	/// <summary>
	/// Same 0.1 threshold on the right trigger axis; IsHoldingFire relies on this for the
	/// controller.
	/// </summary>
	public static bool IsHoldingRightTrigger()
	{
		switch(controlType)
		{
		case ControlType.WindowsController:
			if(Input.GetAxis("RightTriggerXbox") > 0.1f)
			{
				return true;
			}
			break;
		}
		return false;
	}
	
	public static bool IsHoldingCrouch()
	{
		switch(controlType)
		{
			case ControlType.WindowsController:
				return IsHoldingLeftTrigger();
			case ControlType.Xbox:
				return IsHoldingLeftTrigger();
			case ControlType.PS3:
				return IsHoldingLeftTrigger();
			// On keyboard, crouch starts one frame after the press and ends one frame after
			// release. On the press frame crouchActive is false and GetKeyDown is true, so the
			// flag is set but false is returned. On the next frame, with the key still held, the
			// result is true. On the release frame GetKey is false, which clears crouchActive, yet
			// true is still returned. The frame after that returns false.
			case ControlType.WindowsKeyboard:
			//If we are not already crouching and we have a key press
				if(crouchActive == false)
				{
					if(Input.GetKeyDown(keyCrouch))
					{
					//We set crouch to true meaning now we will crouch because of what was pushed
						crouchActive = true;
					}
				//We return false because we are not crouching
					return false;
				}
				
			//If it is no longer pressed we should not be crouching anymore
				if(Input.GetKey(keyCrouch) == false)
				{
					crouchActive = false;
				}	
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Edge detection on the analog trigger: with firePressed false, a value of 0.5 sets the latch
	/// and returns true. Later frames above 0.1 return false. Dropping below 0.1 clears the latch,
	/// so the next pull counts again. DidReleaseFire also clears this same latch.
	/// </summary>
	public static bool DidPressFire()
	{
		if(controlType == ControlType.WindowsController || controlType == ControlType.Xbox)
		{
			if(firePressed == true && Input.GetAxis("RightTriggerXbox") < 0.1f)
			{
				firePressed = false;
			}
			
			if(firePressed == false && Input.GetAxis("RightTriggerXbox") > 0.1f)
			{
				firePressed = true;
				return true;
			}
		}
		else if(controlType == ControlType.WindowsKeyboard)
		{
			if(Input.GetMouseButtonDown(0))
			{
				return true;	
			}
		}
		return false;
	}
		
		
	
	/// <summary>
	/// On keyboard, true only on the frame the left mouse button is released.
	/// </summary>
	public static bool DidReleaseFire()
	{
		if(controlType == ControlType.WindowsController || controlType == ControlType.Xbox)
		{
			if(firePressed == true && Input.GetAxis("RightTriggerXbox") < 0.1f)
			{
				firePressed = false;
			}
		}
		else if(controlType == ControlType.WindowsKeyboard)
		{
			if(Input.GetMouseButtonUp(0))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The controller path goes through the right trigger axis; the keyboard path checks whether
	/// keyFire, which is Mouse0, is held.
	/// </summary>
	public static bool IsHoldingFire()
	{
		if(controlType == ControlType.WindowsController || controlType == ControlType.Xbox)
		{
			return IsHoldingRightTrigger();
		}
		else if(controlType == ControlType.WindowsKeyboard)
		{
			if(Input.GetKey(keyFire))
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Both schemes check whether keyHide is held, which is LB on the controller and E on the
	/// keyboard.
	/// </summary>
	public static bool IsHoldingCamo()
	{
		if(controlType == ControlType.WindowsController || controlType == ControlType.Xbox)
		{
			return Input.GetKey(keyHide);
		}
		else if(controlType == ControlType.WindowsKeyboard)
		{
			if(Input.GetKey(keyHide))
			{
				return true;
			}
		}
		return false;	
		
	}
	
	/// <summary>
	/// Uses the shared Horizontal axis for every scheme, unlike GetAxisVertical.
	/// </summary>
	public static float GetAxisHorizontal()
	{
		return Input.GetAxis("Horizontal");	
	}
	
	/// <summary>
	/// Outside controller mode the value is digital: W gives 1 and S gives -1. With both held W
	/// wins, because it is checked first.
	/// </summary>
	public static float GetAxisVertical()
	{
		if(controlType == ControlType.WindowsController)
		{
			return Input.GetAxis("Vertical");
		}
		else 
		{
			if(Input.GetKey(keyUp))
			{
				return 1;
			}
			
			if(Input.GetKey(keyDown))
			{
				return -1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Reads whichever right-stick axis name the last Configure call stored.
	/// </summary>
	public static float GetRightAxisHorizontal()
	{
		return Input.GetAxis(axisRightHorizontal);	
	}
	
	public static float GetRightAxisVertical()
	{
		return Input.GetAxis(axisRightVertical);
	}
	
	/// <summary>
	/// Only the keyboard and controller schemes set anything; for other values neither branch runs.
	/// Resources.Load returns null for a missing path, and the as cast gives null for a
	/// non-texture, so a wrong path leaves that icon null without an error.
	/// Strings.RebuildTutorialStrings is called last in each branch, after every prompt string is
	/// written.
	/// </summary>
	public static void SetIcons()
	{
		if(controlType == ControlType.WindowsKeyboard)
		{		
			Debug.Log ("Setting strings for keyboard");
			keyStairsUpString = "W";
			keyStairsDownString = "S";
			keyMoveString = "A & D";
			keyRechargeString = "R";
			keyDrawString = Strings.rightMouse;
			keyFireString = Strings.leftMouse;
			keyHideString = "E";
			keyJumpString = Strings.space;
			keyFlashlightString = "F";
			keyDropString = "S";
			keyClimbString = Strings.space;
			keyVaultString = Strings.space;
			keyCoverAimString = Strings.rightMouse;
			keyTakeDownString = "F";
			keyActivateString = Strings.space;
			keyBackString = Strings.escape;
			keyDataPointMenuString = Strings.shift;
			keyMoveDialogueString = Strings.space;
			keyStatusScreenString = Strings.escape;
			keyVerticalCoverString = "E";
			Strings.RebuildTutorialStrings();
			return;
		}
		
		if(controlType == ControlType.Xbox || controlType == ControlType.WindowsController)
		{
			keyStairsUpIcon = Resources.Load("ControllerButtons/XBox/xboxControllerLeftThumbstick") as Texture2D;
			keyStairsDownIcon = Resources.Load("ControllerButtons/XBox/xboxControllerLeftThumbstick") as Texture2D;
			keyMoveIcon = Resources.Load("ControllerButtons/XBox/xboxControllerLeftThumbstick") as Texture2D;
			Debug.Log ("Setting strings for controller");
			keyStairsUpString = Strings.leftStick;
			keyStairsDownString = Strings.leftStick;
			keyMoveString = Strings.leftStick;
			keyRechargeIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonY") as Texture2D;
			// The recharge binding and its icon are both button Y, while the cover aim
			// string says right stick while its icon is the right trigger. The strings and icons
			// are set independently.
			keyRechargeString = "Y";
			keyDrawIcon = Resources.Load("ControllerButtons/XBox/xboxControllerRightThumbstick") as Texture2D;
			keyDrawString = Strings.rightStick;
			keyFireIcon = Resources.Load("ControllerButtons/XBox/xboxControllerRightTrigger") as Texture2D;
			keyFireString = Strings.rightTrigger;
			keyHideIcon = Resources.Load("ControllerButtons/XBox/xboxControllerLeftShoulder") as Texture2D;
			keyHideString = Strings.leftBumper;
			keyJumpIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonA") as Texture2D;
			keyJumpString = "A";
			keyCrouchIcon = Resources.Load("ControllerButtons/XBox/xboxControllerLeftTrigger") as Texture2D;
			keyFlashlightIcon = Resources.Load("ControllerButtons/XBox/xboxControllerRightThumbstick") as Texture2D;
			keyFlashlightString = Strings.rightStick;
			keyDropIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonB") as Texture2D;
			keyDropString = "B";
			keyClimbIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonA") as Texture2D;
			keyClimbString = "A";
			keyVaultIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonA") as Texture2D;
			keyVaultString = "A";
			keyCoverAimIcon = Resources.Load("ControllerButtons/XBox/xboxControllerRightTrigger") as Texture2D;
			keyCoverAimString = Strings.rightStick;
			keyTakeDownIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonY") as Texture2D;
			keyTakeDownString = "Y";
			keyActivateIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonA") as Texture2D;
			keyActivateString = "A";
			keyBackIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonB") as Texture2D;
			keyBackString = "B";
			keyDataPointMenuIcon = Resources.Load("ControllerButtons/XBox/xboxControllerRightShoulder") as Texture2D;
			keyDataPointMenuString = Strings.rightBumper;
			keyMoveDialogueIcon = Resources.Load("ControllerButtons/XBox/xboxControllerButtonA") as Texture2D;
			keyMoveDialogueString = "A";
			keyStatusScreenIcon = Resources.Load("ControllerButtons/XBox/xboxControllerStart") as Texture2D;
			keyStatusScreenString = Strings.start;
			keyVerticalCoverIcon = Resources.Load("ControllerButtons/XBox/xboxControllerLeftShoulder") as Texture2D;
			keyVerticalCoverString = Strings.leftBumper;
			Strings.RebuildTutorialStrings();
			return;
		}

	}

	//Checks whether one of the main controller buttons is being pressed
	public static bool IsDetectingGamepadInput()
	{
		if(Input.GetKey(keyA) || Input.GetKey(keyB) || Input.GetKey(keyX) || Input.GetKey(keyY))
		{
			return true;
		}
		
		if(Input.GetKey(keyRB) || Input.GetKey(keyLB))
		{
			return true;
		}
		
		return false;
	}
	
	public static bool IsDetectingKeyboardInput()
	{
		//Checks whether one of the common keyboard keys is being pressed
		if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
		{
			return true;
		}
		
		// Only held keys count; mouse movement and clicks are not checked.
		if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.E) || Input.GetKey(KeyCode.R) || Input.GetKey(KeyCode.Q))
		{
			return true;
		}
		
		return false;
	}
	
	//Wrapper around the Unity key check
	public static bool GetKey(KeyCode key)
	{
		// Passes straight through to Unity's Input. The three KeyCode overloads differ only in
		// testing held, pressed this frame or released this frame.
		if(Input.GetKey(key))
		{
			return true;
		}
		
		return false;
	}
	
	public static bool GetKeyDown(KeyCode key)
	{
		if(Input.GetKeyDown(key))
		{
			return true;
		}
		
		return false;
	}
	
	public static bool GetKeyUp(KeyCode key)
	{
		if(Input.GetKeyUp(key))
		{
			return true;
		}
		return false;
	}
	
	//Wrapper around the Unity key check
	public static bool GetKey(string key)
	{
		// The string overloads take Unity key names such as "space"; Unity throws for a name it
		// does not recognise.
		if(Input.GetKey(key))
		{
			return true;
		}
		
		return false;
	}
	
	public static bool GetKeyDown(string key)
	{
		if(Input.GetKeyDown(key))
		{
			return true;
		}
		
		return false;
	}
}
