/*
 * Holds the game's interface, tutorial, item, narration and log text as public static string
 * fields with English defaults, and replaces them with a chosen language read from XML resources.
 * SetLanguage maps a displayed language name to one of five loaders. Each loader records the enum
 * value, parses a strings file into currentLanguageDoc and a dialogue file into
 * currentConversationDoc, then calls RebuildAllStrings. That method copies values into the fields
 * through GetLocTextWithKey and ends with RebuildTutorialStrings, which puts Inputs control names
 * into the prompts. Any lookup made before a file is loaded first loads English and rebuilds
 * everything.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// Every member is static, so the class acts as one shared state for the whole game. Only one
/// language is active at a time, and any script reading a field sees whatever the latest rebuild
/// stored there.
/// </summary>
public class Strings
{
	
	
	/// <summary>
	/// Declared in the same order as the languages array and the checks in SetLanguage: English,
	/// French, Italian, German, Spanish. An index into languages therefore matches the enum's
	/// integer value, with English as 0.
	/// </summary>
	public enum CurrentLanguage
	{
		English,
		French,
		Italian,
		German,
		Spanish
		
	};
	
	/// <summary>
	/// Not initialised, so it starts at the enum's zero value, English. The SetLanguageTo methods
	/// assign it before loading anything, so if a load then throws, it already names the new
	/// language while the documents still hold the old one.
	/// </summary>
	public static CurrentLanguage currentLanguage;
	/// <summary>
	/// Starts as "English". Nothing in this class changes it when the language switches, so it does
	/// not follow currentLanguage.
	/// </summary>
	public static string currentLanguageString = "English";
	
	/// <summary>
	/// Mouse and keyboard names with English defaults. Reading a field does not trigger any
	/// loading. Text read before any method of this class runs is therefore this literal until the
	/// first rebuild replaces it.
	/// </summary>
	public static string leftMouse = "Left Mouse";
	public static string rightMouse = "Right Mouse";
	public static string MiddleMouse = "Middle Mouse";
	public static string space = "Space";
	public static string escape = "Esc";
	public static string shift = "Shift";
	
	/// <summary>
	/// Gamepad control names. RebuildAllStrings reads each one from a key spelled like its field,
	/// so leftBumper comes from the key leftBumper even though its default text says Shoulder.
	/// </summary>
	public static string leftStick = "Left Stick";
	public static string rightStick = "Right Stick";
	public static string leftTrigger = "Left Trigger";
	public static string rightTrigger = "Right Trigger";
	public static string leftBumper = "Left Shoulder";
	public static string rightBumper = "Right Shoulder";
	public static string start = "Start";
	public static string backButton = "Back";
		
	/// <summary>
	/// Null until RebuildAllStrings runs. After that it holds the five language names exactly as
	/// written in the loaded strings file, in enum order. SetLanguage compares its argument against
	/// these same keys, so passing one of these entries back selects that language.
	/// </summary>
	public static string[] languages;
	/// <summary>
	/// Settings-screen labels whose English defaults are just the key names. Until a rebuild runs,
	/// the screen-resolution label reads as the single word ScreenResolution.
	/// </summary>
	public static string ScreenResolution = "ScreenResolution";
	public static string Apply = "Apply";
	public static string Language = "Language";
	public static string Windowed = "Windowed";
	
	/// <summary>
	/// The XML element names must match these keys exactly, including case and the Kernal spelling,
	/// because the XPath lookup in GetLocTextWithKey is case-sensitive and matches names literally.
	/// </summary>
	public static string status_PrimaryOperating = "Operating Parameters";
	public static string status_BootingKernal = "Booting OS Kernal...";
	
	/// <summary>
	/// Looked up as rule1, rule2 and rule3 during the rebuild. Adding another rule needs a field
	/// here, a lookup line in RebuildAllStrings and an element in all five strings files; without
	/// the element, the rebuild throws at that line.
	/// </summary>
	public static string rule1 = "Must not physically harm a human.";
	public static string rule2 = "Must follow orders from a superior officer.";
	public static string rule3 = "Must not willfully misrepresent reality.";
	
	public static string finalString = "Input new command>:";
	public static string makeYourSelection = "Make Your Selection";
	public static string Cancel = "Cancel";
	
	/// <summary>
	/// The lookup key is Nwork, not Network, so every strings file needs an element with exactly
	/// that name for the rebuild to get past this field.
	/// </summary>
	public static string Nwork = "Network";

	public static string Interact = "Interact";

	public static string networkInterfaceDisabled = "Error: Network interface disabled.";	
	
	public static string shieldEnabled = "Antimatter shield enabled";

	// boss menus and labels
	
	public static string Shield = "Shield";
	public static string lifeSupport = "Life Support";
	public static string weapon = "Weapon";
	
	/// <summary>
	/// Title and body are separate fields, each with its own key. A strings file must supply both
	/// elements, because a missing one throws during the rebuild rather than leaving the English
	/// default in place.
	/// </summary>
	public static string localInventoryObjects = "Local Inventory Objects.";
	public static string localInventoryObjectsText = "Some objects are area specific and will appear in your inventory when you're in range. For example, check your inventory when you're around this pile of loose wire.";
	public static string viewingLogsTitle = "Reviewing Logs";
	public static string viewingLogsText = "Notes and log files you find can be viewed in your menu under 'Show Logs.' Be sure to check them if you get stuck!";
	public static string TakeDowns = "Take Downs";
	public static string TakeDownTutorial ="If you approach an enemy without being seen, you can preform a take-down.";
	
	public static string weaponChargeTutorial ="Your weapon takes a while to charge. Be careful!";
	public static string weaponCharge ="Weapon Charge";
	public static string flashLightLaserSight ="Flashlight and Laser Sight";
	public static string laserSightTutorial ="You can toggle between your flashlight and laser sight at any time. Use your flashlight to explore, and your laser sight to aim.";
	
	public static string UseCoverWisely ="Use Cover Wisely";
	public static string EnemiesAreStrong ="Several enemies in The Fall are much more powerful than you. Be sure to stay in cover until it is safe.";
	
	public static string AimingAndShooting ="Aiming and Shooting";
	public static string WhenReadyFire ="When ready, aim from cover with your right joystick, or right mouse button, and fire.";
	
	
	public static string OperatingSystem = "Operating System";
	public static string WelcomeToOS = "Welcome to the OS. Here you can check the status of your different abilities.";
	
	public static string CheckYourCamoSystem = "Check your camo system";
	public static string SelectCamo = "Select your camouflage system to continue";
	
	public static string CheckYourNetwork = "Check your network interface";
	public static string SelectYourNetwork = "Select your network interface to continue";
	
	public static string ExamineTwoPoints = "Examine two points to continue.";
	
	/// <summary>
	/// Templates whose '#' RebuildTutorialStrings replaces with a control name from Inputs. The
	/// square brackets stay, so a binding text of Space turns "Hold [#] to cloak." into "Hold
	/// [Space] to cloak." Substitution happens only during a rebuild, so each translated template
	/// must also keep a '#' or no control name appears.
	/// </summary>
	public static string LookAroundWith = "Look around with [#].";
	public static string HoldToInteract = "Hold [#] to interact.";
	public static string PressToVault = "Press [#] to vault.";
	public static string PressActivate = "Press [#] to continue";
	/// <summary>
	/// Same default text as PressActivate, and both get keyActivateString. They use separate keys,
	/// so a strings file can word the two prompts differently.
	/// </summary>
	public static string PressToActivate = "Press [#] to continue";
	public static string HoldToSkip = "Hold [#] to skip intro";
	public static string PressToGoBack = "Press [#] to go back";
	public static string PressToReload = "Press [#] to reload from the last checkpoint";
	public static string PressToKillRobots = "Press [#] to kill all the robots.";
	/// <summary>
	/// Loaded with the other templates but given no substitution, so a '#' in its translation would
	/// appear literally.
	/// </summary>
	public static string PressToKillRobotsLine2 = "and drain the water.";
	public static string UseToMove = "Use [#] to move.";
	public static string HoldToCloak = "Hold [#] to cloak.";
	public static string PressToTakeDown = "Press [#] to take down an enemy from behind.";
	/// <summary>
	/// YouHaveWeapon, WeaponTutorial3, FlashlightTutorial1, SemiAutoTutorial1 and UseCamoCombat1
	/// are also loaded without any substitution. Their text shows exactly as stored in the strings
	/// file.
	/// </summary>
	public static string YouHaveWeapon = "You now have a working weapon.";
	/// <summary>
	/// Gets keyDrawString, the same control name used for LookAroundWith. Rebinding that input
	/// changes both prompts on the next rebuild.
	/// </summary>
	public static string WeaponTutorial1 = "Hold [#] to aim and";
	public static string WeaponTutorial2 = "Press [#] to fire.";
	public static string WeaponTutorial3 = "Try it now to continue.";
	public static string FlashlightTutorial1 = "While aiming,";
	public static string FlashlightTutorial2 = "Push down [#] to activate your laser sight.";
	/// <summary>
	/// The stairs and ladder prompts share two Inputs strings. The up variants take
	/// keyStairsUpString and the down variants take keyStairsDownString. UseLadderBoth, though it
	/// mentions up or down, receives only the up key.
	/// </summary>
	public static string UseStairsUp = "Use [#] to use stairs.";
	public static string UseStairsDown = "Use [#] to use stairs.";
	public static string UseLadderUp = "Use [#] to climb the ladder.";
	public static string UseLadderDown = "Use [#] to climb down the ladder.";
	public static string UseLadderBoth = "Use [#] to climb the ladder up or down.";
	public static string SemiAutoTutorial1 = "Your weapon is now semi-automatic.";
	public static string SemiAutoTutorial2 = "Tap [#] to fire.";
	public static string UseCamoCombat1 = "Use camoflauge to avoid enemy fire.";
	public static string UseCamoCombat2 = "Hold [#] to continue.";
	public static string HoldToEnterCover = "Hold [#] to enter cover.";
	public static string TapToEnterVerticalCover = "Tap [#] to enter vertical cover.";
	public static string PressAgainToExit = "Press [#] again to exit.";
	public static string PressToCheckStatus = "Press [#] to check your operating parameters.";
	
	
	/// <summary>
	/// Each title and its explanation are separate keys. The status labels Attention, Enabled,
	/// Damaged and Restricted further down are also independent lookups, so translating one does
	/// not affect the others.
	/// </summary>
	public static string AccessRestricted ="Access Restricted";
	public static string OrganicOfficerRequired ="An organic superior officer is required to permit access.";
	
	public static string AutomaticOverride = "Automatic override will occur if this subsystem is needed to prevent pilot death.";
	
	public static string SubsystemActive = "Subsystem Active";
	public static string SubsystemOnlineAndWorking = "This subsystem is online and is working nominally.";
	
	public static string SubsystemDamaged = "Subsystem Damaged";
	public static string ThisSystemHasBeenDamaged = "This subsystem has been badly damaged and is in need of repair or replacement.";

	/// <summary>
	/// Both the field and its key are PublicDeathImminent, while the default text says Pilot. The
	/// displayed wording depends only on the element's content in the strings file.
	/// </summary>
	public static string PublicDeathImminent ="Pilot Death Imminent";
	public static string CriteriaForOverrideHasBeenMet = "Criteria for override has been met. Please activate subsystem immediately.";
	
	public static string Attention ="Attention";
	public static string Enabled = "Enabled";
	public static string Damaged ="Damaged";
	public static string Restricted ="Restricted";
	
	public static string NetworkInterface = "Network Interface";
	public static string CamouflageSystem = "Camouflage System";
	
	public static string MotionAccelerator = "Motion Accelerator";
	public static string PowerAssistMovement = "Power Assist Movement";
	
	public static string PowerTransferBypass = "Power Transfer Bypass";
	public static string Thrusters = "Thrusters";
	
	public static string AntimatterShielding = "Antimatter Shielding";
	public static string HealthMonitor = "Health Monitor";
		
	/// <summary>
	/// Filled from the key JaldeBexPresents. The key is a separate string literal in
	/// RebuildAllStrings, so renaming this field alone leaves the lookup unchanged. Renaming the
	/// key needs the same change in all five strings files.
	/// </summary>
	public static string JaldeBexPresents = "Farlight Studio Presents";

	public static string LandingSuccessful ="Landing Successful. Minor Damage.";
	public static string HealthMonitorOffline ="Health monitoring system offline.";
	public static string logEntryDeleted = "Log entry deleted";

	public static string UserDeathImminent ="User death imminent.";
	
	public static string CamoRequired = "Camouflage required.";
	
	public static string StatusScreenUpdated ="Status screen updated.";
	
	public static string IntrusionDetected ="Intrusion detected";
	public static string NetworkSuiteRequired ="Network suite required";
	
	public static string BossName = "Caretaker";
	
	public static string back="Back";
	
	public static string quit ="Quit";
	public static string next = "Next";
	/// <summary>
	/// continueGame and ContinueGame, further down, differ only in case. C# and the XPath lookup
	/// both treat them as distinct, so they are two separate fields with two separate keys.
	/// </summary>
	public static string continueGame="Continue Game";
	
	/// <summary>
	/// A raw '&lt;' in element text is not valid XML, so this text's angle brackets must be escaped
	/// (or wrapped in CDATA) in each strings file. InnerText returns them unescaped.
	/// </summary>
	public static string selectNextToContinue= "<Select Next to continue>";
	
	
	public static string thatDoesntWork = "That doesn't work.";
	public static string IveAlreadyDoneThat = "I've already done that.";
	public static string cantReachItFromHere ="I can't reach it from here.";
	public static string iCantPickThatUp = "I can't pick that up.";
	public static string iCantInterface= "I can't interface with that.";
	public static string iCant = "I can't.";
	
	/// <summary>
	/// Six menu entries, each with its own key readEntry1 to readEntry6. Adding a seventh follows
	/// the same field, lookup and element pattern.
	/// </summary>
	public static string readEntry1 ="Read Entry 1";
	public static string readEntry2 ="Read Entry 2";
	public static string readEntry3 ="Read Entry 3";
	public static string readEntry4 = "Read Entry 4";
	public static string readEntry5 ="Read Entry 5";
	public static string readEntry6 ="Read Entry 6";

	public static string loading = "Loading";
	/// <summary>
	/// Rebuilt after loading and saving but before toBeContinued. The order of lookups only matters
	/// when a key is missing, because the rebuild stops at the first failure.
	/// </summary>
	public static string savesProgressAutomatically = "This game saves progress automatically. Please do not turn off your system when you see the following text:";
	public static string saving = "Saving";
	
	public static string toBeContinued ="To be continued.";
	
	
	/// <summary>
	/// The Mat1 spelling in securityCardMat1Description is repeated in its lookup key. Renaming the
	/// field and the key must happen together with the XML element.
	/// </summary>
	public static string securityCardMap1Name ="Security Card";
	
	public static string securityCardMat1Description ="The security card I found by the elevator";

	public static string securityCardMap1Investigate = "It appears to be a security card.";
	
	/// <summary>
	/// The escaped quotes exist only in this C# default. In an XML element's text, double quotes
	/// need no escaping, and InnerText returns them as written.
	/// </summary>
	public static string DPLvl2SecurityPannelFixed = "It says \"Security\" on it.  It's fully powered.  However, I don't understand the interface.  There's a small label that says \"diagnostic.\"";
	
	/// <summary>
	/// Four separate lines, looked up as Unlocks_Gun1 through Unlocks_Gun4. Each is a distinct key,
	/// so a strings file needs all four elements.
	/// </summary>
	public static string Unlocks_Gun1 ="Impending threat detected.";
	public static string Unlocks_Gun2 ="Fast stopping force required.";
	public static string Unlocks_Gun3 ="Pilot safety jeopardized.";
	public static string Unlocks_Gun4 ="Operating parameters updated.";
	
	public static string securityPowerCell ="The Power Cell I removed.";
	
	/// <summary>
	/// Inventory item descriptions. Like every field the rebuild fills, each requires its element
	/// in every strings file.
	/// </summary>
	public static string panWithBlood = "An old metal pan, filled with blood";
	public static string ARIDPowerCell = "A universal power cell I removed from the other ARU";
	public static string GoldWire = "A wire, I pounded from that gold coin";
	public static string corpseHead ="An old, rotten head. It's delecate.";
	public static string SomeWireIRemoved = "Some wire I removed from that spool.";
	public static string Flies = "Flies";
	public static string GlassJarBlood = "A glass jar, filled with green blood.";
	public static string JarSyrup = "A jar with what looks like syrup";
	public static string FishGuts = "Fish guts. The Pheromon secreting organs should be in here";

	/// <summary>
	/// Examine and use responses. None of these contains a '#', and none is passed through
	/// RebuildTutorialStrings, so no control names are inserted.
	/// </summary>
	public static string lvl2KitchenVaseFlowers = "The vase has purple flowers in it";
	public static string lvl2KitchenBurnedHead = "It's been thoroughly burned.";
	public static string lvl2GroceryEBoxOpened = "It mostly perfect. There's a break in one of the wires. I'd need a small wire or something else to patch it.";
	public static string attemptToUseGoldCoinOnEBox = "Gold is conductive, but this wont fit. Maybe there's somewhere else in this facility I can alter it?";
	
	
	
	public static string domesticElevatorEasyMode = "I should probably finish that dusting test before I explore more";
	
	public static string cantNetworkTheresASwitch = "I can't network.  There's a switch on the panel.";
	
	public static string iShouldLeaveThem = "I should leave them there.";
	
	public static string iDontWantToCauseAnExplosionHere = "No. I don't want to cause an explosion here.";
	
	public static string iShouldJustTalk = "I dont need to hack that. I should just talk to him.";
	
	public static string coffeeSecreted = "It secreted a thick liquid. Probably syrup.";
	
	public static string itsWorkingFine = "It's working fine.";
	
	public static string openEBox = "It mostly perfect. There's a break in one of the wires.";
	
	
	public static string thePowersWorking = "The power's working.";
	
	public static string itsAlreadyOpen = "It's already open.";
	public static string cutWireHint = "It looks like I'll need to disconnect this terminal from the network.";
	
	public static string wontUsedBottomElevator = "No. I've got to figgure out what to do before life support collapses completely.";
	
	public static string wireSpoolGroundLoose1 = "It looks like the floor here is ready to collapse.";
	
	
	public static string   pickupPowerfulPowerCell = "I removed the power cell.";
	
	public static string seenFish1 = "That fish just bit through solid steel. I'd better stay away from the water.";
	
	public static string seenFish2= "Another fish. I can't enter the water until I can find a way to deal with it.";
	
	public static string smellLikeFish ="I'm now covered in liquid that smells like fish innards.";
	
	public static string fishGutsNotEnough = "I removed its guts. Just having them won't be enough to fool the other fish. I need to cover myself somehow.";
	
	public static string itsJustWater ="It's just water.";
	
	public static string   fishLovesMe = "The fish has become very affectionate. It's rubbing against my legs.";
	
	
	public static string usedGuts = "The shower's detergent slot is filled with fish guts.";
	
	
	public static string   lvl2HeadPickupRefusal = "I don't think I need to pick it up. The oven is irreparable.";
	
	public static string   lvl2DomesticNurseryBroken = "It's not responding. I think I damaged the system.";
	
	public static string   labsMainframeAvatarDPText2 = "An AI display. I can talk to it.";
	
	public static string   itCantBeReasonedWith = "It can't be reasoned with.";
	
	public static string IShouldLetTheDoorOpen = "I should back off and let the door open.";
	
	public static string iCantSneekUp = "It doesn't look like I can sneak up on it.";
	
	
	
	public static string WeaponDamaged ="This weapon is damaged.";
	
	public static string CamoSystemActivated ="Camouflage system activated.";
	
	
	public static string ImBlocked ="I'm blocked.";
	
	public static string TheyllBeDangerous ="I should be careful. They'll be dangerous now.";

	public static string ImTooFarAway ="I'm too far away.";

	public static string WeaponStillWorks ="Great. It looks like this weapon still works.";

	public static string gatheringARIDBlood ="It shouldn't take long to gather a few drops.";

	public static string couldGatherBlood ="I could gather some blood, but I don't have a reason.";

	public static string drawOutTheAnimal ="There. Hopefully I can draw out the animal with this, provided I can find it.";

	public static string removedHisCell ="I removed his power cell.";

	public static string cloakingSystemBackOnline ="There. My cloaking system is back online.";

	public static string systemIsNowPowered ="The system is now powered. I should be careful.";

	public static string gunWithShootMeNow ="That gun will now shoot me if I cross the beam.";

	public static string motionSensorLiveGun ="The motion sensor. It's now connected to a live gun.";

	public static string alreadyEngaged ="It's already engaged.";

	public static string IShouldPutSomethingInIt = "I should put something in it first.";
	
	public static string itsStillAttached ="It's still attached.";

	public static string IllLoostenThisUp ="I'll just loosen this up.";

	public static string NeedMoreTorque ="I can't get it to move by myself. I'd need a lot more torque to move it.";

	public static string iCantTalkToThat ="I can't talk to that.";

	public static string itsSeized ="It's seised. I'd need a lot more torque to move it.";
	
	
	public static string poundedIntoWire ="There, I pounded it into a wire.";
	
	public static string itsClosed ="It's closed";
	
	public static string corpseHeadNoNeuralImplants ="There are no neural implants to network with.";
	
	public static string corpseHeadWonTalkBack ="I don't think he'll talk back.";
	
	
	public static string stillMeatLeft ="There's still a little meat left.";

	public static string fishDeadCanGoInWater ="There, it's dead. I can go into the water now";	

	public static string trackIsBroken ="It looks like the track is broken.  I doubt I can fix it.";

	public static string iCanSeeLightsInTheBreakRoom ="There are some new faint lights in the break room.";

	public static string slugsKeepSpawning ="It looks like there's a lot of them up there. I think they'll keep coming.";
	
	
	
	/// <summary>
	/// The periods are part of the default text. A translation supplies its own punctuation, since
	/// the whole element text replaces the field.
	/// </summary>
	public static string yes ="Yes.";
	public static string no ="No.";
	
	public static string MaintenenceInstructions ="Maintenence Insturctions:";
	public static string Description = "Description:";
	public static string Status = "Status:";
	public static string CurrentSetting ="Current setting:";
	public static string AllSystemsNominal = "All systems nominal.";
	
	
	/// <summary>
	/// The default values follow a pattern: each Qn is a topic title, Rn_D its description and Rn_M
	/// its maintenance text, while the fourth topic also has R4_DMG_S. Each is looked up
	/// separately, in this order, during the rebuild.
	/// </summary>
	public static string lvl2DomesticTerminal1 ="A computer terminal used to check the status of the various tasks for this area. There are a few entries.";
	public static string lvl2DomesticTerminalQ1 = "Child Care";
	public static string lvl2DomesticTerminalR1_D = "The child in the crib sends a signal to the test panel until it detects a desired melody, as selected by randomization uppon engagement. The test is considered complete when the child no longer broadcats this signal within the aloted time.";
	public static string lvl2DomesticTerminalR1_M = "The child's microphone, processor, and transceiver should be checked for degredation on a semi-monthly basis.";
	
	public static string lvl2DomesticTerminalQ2 = "Food Preparation";
	public static string lvl2DomesticTerminalR2_D = "Scanner is designed to detect any source of animal protein. Theoretically, the test could be contaminated with the presence of small insects, but this is very unlikely in our sterile environment.";
	public static string lvl2DomesticTerminalR2_M = "Testing area should be cleaned on a bi-monthly basis. Standard scanner maintenence is sufficient for this test.";
	
	public static string lvl2DomesticTerminalQ3 = "Cleaning";
	public static string lvl2DomesticTerminalR3_D = "The scanner head for this test has been calibrated to pick up small traces of dust in the environment. Any particulate matter in the air or on surfaces will result in termination.";
	public static string lvl2DomesticTerminalR3_M = "Scanner must be cleaned daily to ensure no false-negatives.  Droids responsible for re-applying dust after each test should be maintained on a monthly basis.";
	
	public static string lvl2DomesticTerminalQ4 = "Beautification";
	public static string lvl2DomesticTerminalR4_DMG_S = "CONNECTION WITH MAINFRAME LOST.";
	public static string lvl2DomesticTerminalR4_D = "This test covers subconscious retension of aestetic patterns imprinted durring elementary education. Properly calibrated Domestic Droids will pick the set of flowers (from the grocery store) that match the season's colors. This system's date is set via direct uplink to this facility's mainframe. If this connection has been broken, the date can be manually set from this terminal.";
	public static string lvl2DomesticTerminalR4_M = "Standard scanner maintenence is sufficent for this test. Mainframe connection to this terminal must also be ensured.";
	
	
	
	
	/// <summary>
	/// The four season options for the manual date setting, each a separate key.
	/// </summary>
	public static string lvl2DomesticTerminalManuallySetDate = "Manually set date";
	public static string lvl2DomesticTerminalSeasonSpring = "Spring - Yellow";
	public static string lvl2DomesticTerminalSeasonSummer = "Summer - Green";
	public static string lvl2DomesticTerminalSeasonAutumn = "Autumn - Orange";
	public static string lvl2DomesticTerminalSeasonWinter = "Winter - Purple";
	
	
	/// <summary>
	/// Long notes are split across several fields such as _2, _3 and _4, each with its own key. A
	/// strings file must provide every part even where the English default has no text for it.
	/// </summary>
	public static string lvl2SuperConductorNote ="Hey man,";
	public static string lvl2SuperConductorNote_2 = "We've been having a few problems lately with some of the mainboards burning out. Look, if mr. Wilson wants to run this place into the ground by skimping on everything, that's fine, but if the mainboards here don't get enough superconductive fluid applied, they WILL burn out, and replacing hardware is more much more expensive than a little bit of fluid.";
	public static string lvl2SuperConductorNote2 = "Just remember - apply the superconductor to the circuitry until it glows red. Turn the lights off if you have to; When you've done it properly, the mainboard will take on a strong red glow.";
	public static string lvl2SuperConductorNote3 = "Thanks, let me know if you have any questions.";
	public static string brian ="Brain";
	
	public static string lvl2MaintenenceTerminationNotice ="Brian,";
	
	public static string lvl2MaintenenceTerminationNotice_2 = "It has come to my attention that you have refused to clean a very small fungal infestation in the civic area of the training course.  Angie has informed me that she has addressed your concerns but you continue to refuse. I take no pleasure in informing you that, since there is no real physical danger, not performing your duties in this regard will necessitate your replacement.";
	
	public static string lvl2MaintenenceTerminationNotice_3 = "I have read your formal complaint and I completely understand your reluctance, but I disagree that there is any danger. Yes, that strain of fungus can secrete a corrosive acid if threatened.  Yes, the colony is connected and such a response would indeed be dangerous, but it's physically impossible for you or any other human to trigger such a response.";
	
	public static string lvl2MaintenenceTerminationNotice_4 = "";
	
	
	public static string lvl2MaintenenceTerminationNotice2 ="The fungus in question responds to the pheromones of its natural predators. Humans are not indigenous to this planet and it has been proven clearly that these mushrooms do not respond adversely to human presence, and hive slugs won't get anywhere neer this facility due to their extreme dislike of bright light. You're perfectly safe.";
	
	public static string lvl2MaintenenceTerminationNotice2_2 ="Consider this written notice.";
	public static string lvl2MaintenenceTerminationNotice2_3 ="Paul Wilson";
	public static string lvl2MaintenenceTerminationNotice2_4 ="GM";
	
	
	public static string lvl2MaintenencePowerCellNotice = "Hey Brian,";
	
	public static string lvl2MaintenencePowerCellNotice_2 = "We've been having some problems keeping all the droids online. They seem to function properly but when more than four of them enter a diagnostic chamber at once, we can run out of power. I took the liberty of modifying the modulator here to accept a second grade power cell. Please do not use it anywhere else - it might be more than the other circuits around here can handle.";
	
	public static string lvl2MaintenencePowerCellNotice_3 = "";
	public static string lvl2MaintenencePowerCellNotice_4 = "";
	
	public static string Log_Duct = "";
	public static string lvl2DuctsNote = "";
	public static string lvl2DuctsNote2 = "";
	public static string lvl2DuctsNote3 = "";
	
	
	/// <summary>
	/// A two-part note, with the second field holding the short follow-up line. Both are separate
	/// lookups.
	/// </summary>
	public static string labChemicalsNote = "Guys, This is the third time this month I saw both of our main reactive agents stored next to each other on the same shelf. I don't understand why I'm not getting through. DO NOT STORE THESE CHEMICALS TOGETHER. They are perfectly inert by themselves, but If these agents mix, the light given off from the reaction alone is enough to cause blindness.";
	public static string labChemicalsNote2 = "Let me make it clear - keep the purple and yellow liquid away from one another.";
	
	/// <summary>
	/// The PDA intro and its numbered entries. Entries with an _2 suffix continue the entry with
	/// the same number.
	/// </summary>
	public static string observationPDAIntro ="A personal data assistant. There are a few log entries here.";
	
	public static string observationPDAEntry1 ="As I write this, we're on route to what I'm sure will be the next of a chain of miserable failures. Ben assures me that the old colony will have lots of excellent salvage, but I've heard that before.";
	
	public static string observationPDAEntry1_2 ="He says he got a tip that Archtech built a factory where we're headed, but abandonded it shortly after going into production. He hears these stories and you can almost see the dollar signs in his eyes. I don't know why I indulge him sometimes. Well, I guess I do.";
	
	public static string observationPDAEntry2 ="This place is a total dump, but I have to admit that I'm excited. There's got to be soemthing of value somewhere here. Ben managed to hack into one of the terminals and got our palm-prints added to the employee register. We're starting our search as soon as he's done eating.";
	
	public static string observationPDAEntry2_2 = "";
	
	public static string observationPDAEntry3 ="We haven't found anything yet, but damn if this place isn't creepy. Everything is in surprisingly good condition, considering how long it's been abandoned, but so far we haven't found a single thing of any real value.";
	public static string observationPDAEntry4 ="This empty hell-hole is infested with hive slugs. As soon as I stopped worying about what was behind me, this ugly bastard came around the corner and spewed acid on my left arm. Ben chased it away with his light and we're stopped a minute to rest.";
	public static string observationPDAEntry4_2 ="We did find one thing of value. We pried open a computer terminal and removed a large superconductive mainboard. That alone will be worth the trip. If this area wasn't so flooded, we could probably get a lot more.";
	
	public static string observationPDAEntry5 = "Ben is gone. I don't know what to do.";
	public static string observationPDAEntry5_2 ="We were in the old employee lounge, looking for salvage and one of those domestic droids came through the celing and just grabbed him. I paniced. I fell off the coffee table, dropped the mainboard and just ran. I don't know what the hell that thing wants with him but I have to go after him. Not now though. I've got to settle my nerves. The door is locked. I'm safe here.";
	
	public static string TheJawFish ="Jaw Fish:";
	
	public static string FishLog = "<temp> Another one of the more fascinating indigeonus species is the blah blah. What appears to be a fairly standard fish, Blah blahs are marked by extremes in many ways. While in the presence of a fertile member of the opposite sex, blah blahs are very affectionate with each other, and even generally docile to human contact. When they are appart however, Blah blahs are extraordinarily aggressive and violent, and are capable of biting through stainless steel with their powerful jaws. this couple has been here for several years, and are quite safe.";
	
	public static string FishLog2 ="";
	
	public static string TheHiveSlug ="Hive Slug:";
	public static string SlugLog ="<temp> One of the more fascinating indigeonus species is the blah blah.  It's capable of asexual reproduction, and will do so after reaching a certain mass if a suitable mate is not present. blahblahs that act in this way grow to enormous sizes and become \"queens\" who govern over a small army of smaller clones, incapable of reproduction. Queens of this sort go through two stages - brooding and foraging. Queens will produce a cultch of eggs and will enter a dormant state while waiting for them to hatch. When all her eggs have gone, she will awake and return to a foraging state, which is perhaps the most facinating process of the species. clones will forage for food and will return to the queen, entering her body through an oriface at her base. Clones will deliver the foraged material and leave. BlahBlahs will attempt to each just about everything, and many objects incapable of being digested will simply remain dormant inside the queen's mass.";
	
	public static string SlugLog2 = "";
	
	public static string SlugLog3 = "";
	
	
	
	/// <summary>
	/// Mainframe terminal lines. The _Sub_1 to _Sub_4 fields are the four submenu names, each
	/// looked up by its own key.
	/// </summary>
	public static string mainframeTerminal ="Domesticon recalibration depot #127: mainframe primary access panel.  Do not utilize this terminal if you do not have override clearance.";
	public static string mainframeTerminal2 ="System notice: Some internal data has been expunged for security reasons.";
	public static string mainframeTerminal3 ="System notice: All basic system controls are still operable.";
	public static string mainframeTerminal_Sub_1 ="Life Support and Temperature Control";
	public static string mainframeTerminal_Sub_2 ="Electrical";
	public static string mainframeTerminal_Sub_3 ="Personel Data";
	public static string mainframeTerminal_Sub_4 ="Testing Parameters";
	
	public static string accessingSubsystem ="Accessing subsystem, please wait....";
	public static string loggingOut ="Logging out....";
	public static string cancelLoadingAndReturn ="Cancel Loading and return";
	
	/// <summary>
	/// Menu entry labels. The file-like names are ordinary text and are translated like any other
	/// field.
	/// </summary>
	public static string RunOSKernal ="Run OSKernal.exe";
	public static string RunLogView ="Run LogReview.exe";
	public static string RunSettings ="Run Settings.exe";
	public static string Exit= "Exit";
	
	public static string RunMainMenu ="Run MainMenu.exe";
	public static string RunMenu ="Run Menu.exe";
	
	public static string DataLogs = "Logs";
	public static string Settings = "Settings";
	public static string ExitToMenu = "Exit To Main Menu";
	
	public static string NotCollectedLogs ="You have not yet collected any logs.";
	
	/// <summary>
	/// Confirmation prompt and its two answers. They are separate fields, so each button label is
	/// translated on its own.
	/// </summary>
	public static string AreYouSureLoseUnsavedProgress =  "Are you sure? You will loose any unsaved progress.";
	public static string NoReturnToGame ="No, Return To Game";
	public static string YesExit ="Yes, Exit";
	
	/// <summary>
	/// Boot and main-menu labels. ContinueGame here is a different field from continueGame above.
	/// </summary>
	public static string bootLoader ="Boot Loader v 2.3";
	public static string StartNewGame = "Start New Game";
	public static string Play = "Play";
	public static string Credits ="Credits";
	public static string ContinueGame = "Continue Game";
	
	public static string StartNewGameWarning ="Starting a new game will overwrite your saved progress.";
	public static string AreYouSureYouWantToDoThis ="Are you sure you want to do this?";
	
	public static string ScrollToSeeBackers ="Scroll down to see all of our Kickstarter backers!";
	
	/// <summary>
	/// Brightness screen instructions. These are plain lookups with no substitution.
	/// </summary>
	public static string RaiseBrightness ="Raise brightness only until all details are visible.";
	public static string SetThisLow = "Set this as low as possible.";

	/// <summary>
	/// Loading messages, rebuilt last among the plain fields, just before the Inputs and tutorial
	/// steps.
	/// </summary>
	public static string LoadingMainMenu = "Loading main Menu...";
	public static string RunTheFall ="Run TheFall.exe";
	public static string LoadingSavedData ="Loading saved data...";
	public static string LoadingSavedGame = "Loading saved game...";
	public static string StartingNewGame = "Starting a new game...";
	public static string SavedDataFound ="Saved data found...";
	public static string LoadingCredits = "Loading credits...";
	public static string LoadingBrightness= "Loading brightness adjustment...";
	
	
	
	
	/// <summary>
	/// Parsed strings resource for the active language, whose root element DataPoints holds one
	/// child per key. It is created on the first load and reused afterwards; LoadXml replaces its
	/// whole content on each switch, so nodes from the previous language do not remain.
	/// </summary>
	public static XmlDocument currentLanguageDoc;
	/// <summary>
	/// Parsed dialogue resource with root element DialogueStrings. It is loaded together with the
	/// strings file by each SetLanguageTo method, and this class reads it through
	/// GetConvoTextWithKey.
	/// </summary>
	public static XmlDocument currentConversationDoc;
	
	
	/// <summary>
	/// Takes a language name as it is displayed, such as an entry of languages, and runs the loader
	/// whose name matches. Example: with French loaded, if the player picks the French file's name
	/// for Spanish, it equals spanishLang and SetLanguageToSpanish runs. The comparison is exact
	/// and case-sensitive. A string that matches none of the five names changes nothing.
	/// </summary>
	public static void SetLanguage(string lan)
	{
		Debug.Log("Got call to set language to: " + lan);
		
		// If no strings file is loaded yet, this first lookup loads English and runs a full
		// rebuild before the names are compared.
		string englishLang = GetLocTextWithKey("English");
		string frenchLang = GetLocTextWithKey("French");
		string italianLang = GetLocTextWithKey("Italian");
		string germanLang = GetLocTextWithKey("German");
		string spanishLang = GetLocTextWithKey("Spanish");
	
		// The checks run from English to Spanish. If two language names in a file were identical,
		// the earlier language in this order would always be the one chosen.
		if (lan == englishLang)
		{
			SetLanguageToEnglish();
		}
		else if (lan == frenchLang)
		{
			SetLanguageToFrench();
		}
		else if (lan == italianLang)
		{
			SetLanguageToItalian();
		}
		else if (lan == germanLang)
		{
			SetLanguageToGerman();
		}
		else if (lan == spanishLang)
		{
			SetLanguageToSpanish();
		}
		
		
	}
	
	/// <summary>
	/// Loads both English resources and rebuilds the fields. currentLanguageDoc is filled before
	/// RebuildAllStrings runs, because otherwise the rebuild's lookups would find it null and call
	/// this method again. GetLocTextWithKey, GetConvoTextWithKey and RebuildAllStrings all fall
	/// back to this method when nothing is loaded.
	/// </summary>
	public static void SetLanguageToEnglish()
	{
		currentLanguage = CurrentLanguage.English;
		
		Debug.Log("loading english");
		
		// Resources.Load looks for Strings_English in a Resources folder. If the asset is absent,
		// the cast gives null and reading .text throws NullReferenceException; currentLanguage has
		// already been set by then.
		TextAsset currentLanguageAsset = Resources.Load("Strings_English") as TextAsset;
		
		// The document is created only once and then reused. Malformed XML makes LoadXml throw
		// XmlException, and in that case the rebuild below does not run.
		if (currentLanguageDoc == null)
		{
			currentLanguageDoc = new XmlDocument();
		}
		currentLanguageDoc.LoadXml(currentLanguageAsset.text);
		
		// The same local variable now holds the dialogue asset, since the strings asset is no
		// longer needed once it has been parsed.
		currentLanguageAsset = Resources.Load("Dialogue_English") as TextAsset;
		if (currentConversationDoc == null)
		{
			currentConversationDoc = new XmlDocument();
		}
		currentConversationDoc.LoadXml(currentLanguageAsset.text);
		
		
		
		// Runs only after both documents are filled. RebuildAllStrings checks
		// currentConversationDoc, so loading the dialogue first keeps that check from loading
		// English a second time.
		RebuildAllStrings();
		
	}
	
	/// <summary>
	/// Same steps as SetLanguageToEnglish with the French resources. Only the enum value, the two
	/// resource names and the log text differ, so any change to the loading steps must be repeated
	/// in all five loaders.
	/// </summary>
	public static void SetLanguageToFrench()
	{
		currentLanguage = CurrentLanguage.French;
		
		Debug.Log("loading french");
		
		// If Strings_French is missing, .text throws before either document changes, but
		// currentLanguage already reports French.
		TextAsset currentLanguageAsset = Resources.Load("Strings_French") as TextAsset;
		
		if (currentLanguageDoc == null)
		{
			currentLanguageDoc = new XmlDocument();
		}
		currentLanguageDoc.LoadXml(currentLanguageAsset.text);
		
		currentLanguageAsset = Resources.Load("Dialogue_French") as TextAsset;
		if (currentConversationDoc == null)
		{
			currentConversationDoc = new XmlDocument();
		}
		currentConversationDoc.LoadXml(currentLanguageAsset.text);
		
		
		
		RebuildAllStrings();
		
	}
	
	/// <summary>
	/// Italian counterpart of the other loaders. The order is the same: set the enum, load strings,
	/// load dialogue, then rebuild.
	/// </summary>
	public static void SetLanguageToItalian()
	{
		currentLanguage = CurrentLanguage.Italian;
		
		Debug.Log("loading Italian");
		
		TextAsset currentLanguageAsset = Resources.Load("Strings_Italian") as TextAsset;
		
		if (currentLanguageDoc == null)
		{
			currentLanguageDoc = new XmlDocument();
		}
		currentLanguageDoc.LoadXml(currentLanguageAsset.text);
		
		currentLanguageAsset = Resources.Load("Dialogue_Italian") as TextAsset;
		if (currentConversationDoc == null)
		{
			currentConversationDoc = new XmlDocument();
		}
		currentConversationDoc.LoadXml(currentLanguageAsset.text);
		
		
		
		RebuildAllStrings();
		
	}
	
	/// <summary>
	/// German loader. It follows the same steps, so a failure in either load stops the method
	/// before the rebuild runs.
	/// </summary>
	public static void SetLanguageToGerman()
	{
		currentLanguage = CurrentLanguage.German;
		
		Debug.Log("loading German");
		
		TextAsset currentLanguageAsset = Resources.Load("Strings_German") as TextAsset;
		
		if (currentLanguageDoc == null)
		{
			currentLanguageDoc = new XmlDocument();
		}
		currentLanguageDoc.LoadXml(currentLanguageAsset.text);
		
		currentLanguageAsset = Resources.Load("Dialogue_German") as TextAsset;
		if (currentConversationDoc == null)
		{
			currentConversationDoc = new XmlDocument();
		}
		currentConversationDoc.LoadXml(currentLanguageAsset.text);
		
		
		
		RebuildAllStrings();
		
	}
	
	/// <summary>
	/// Spanish loader, following the same sequence. Only the resource names Strings_Spanish and
	/// Dialogue_Spanish, the enum value and the log text differ.
	/// </summary>
	public static void SetLanguageToSpanish()
	{
		currentLanguage = CurrentLanguage.Spanish;
		
		Debug.Log("loading Spanish");
		
		TextAsset currentLanguageAsset = Resources.Load("Strings_Spanish") as TextAsset;
		
		if (currentLanguageDoc == null)
		{
			currentLanguageDoc = new XmlDocument();
		}
		currentLanguageDoc.LoadXml(currentLanguageAsset.text);
		
		currentLanguageAsset = Resources.Load("Dialogue_Spanish") as TextAsset;
		if (currentConversationDoc == null)
		{
			currentConversationDoc = new XmlDocument();
		}
		currentConversationDoc.LoadXml(currentLanguageAsset.text);
		
	
		
		RebuildAllStrings();
	}
	
	
	/// <summary>
	/// Returns the text of element DataPoints/key, loading English first if nothing is loaded. The
	/// key becomes part of an XPath expression: rule1 selects DataPoints/rule1, a key containing
	/// '/' would reach a nested element, and characters invalid in XPath throw. If several elements
	/// share the name, the first is returned. If none exists, SelectSingleNode yields null and
	/// reading InnerText throws NullReferenceException.
	/// </summary>
	public static string GetLocTextWithKey(string key)
	{
		if(currentLanguageDoc == null)
		{
			SetLanguageToEnglish();
		}
		
		// InnerText joins the text of all descendants, so child elements inside an entry are
		// flattened into one string with their tags dropped. An empty element gives an empty
		// string, not null.
		return currentLanguageDoc.SelectSingleNode("DataPoints/"+key).InnerText;
	}
	
	/// <summary>
	/// Performs the same lookup against the dialogue document under root DialogueStrings, with the
	/// same handling of missing and duplicate keys. It writes each requested key to the Unity log
	/// on every call.
	/// </summary>
	public static string GetConvoTextWithKey(string key)
	{
		if(currentConversationDoc == null)
		{
			// Only the dialogue document is tested here. If it is null, English is loaded even
			// when another language's strings document is present, and SetLanguageToEnglish then
			// replaces that document too.
			SetLanguageToEnglish();
		}
		Debug.Log("getting convo text with key " + key);
		return currentConversationDoc.SelectSingleNode("DialogueStrings/"+key).InnerText;
	}
	
	
	
	/// <summary>
	/// Overwrites the shared fields from currentLanguageDoc, then calls Inputs.RebuildAllStrings
	/// and RebuildTutorialStrings. Each key is a string literal that repeats the field name.
	/// Lookups run from top to bottom: a missing key throws at its line, leaving the fields above
	/// in the new language and those below unchanged.
	/// </summary>
	public static void RebuildAllStrings()
	{
		
		// With no dialogue document loaded, this calls SetLanguageToEnglish, which ends in its own
		// full RebuildAllStrings. When it returns, the rest of this method runs a second time over
		// the same English document and produces the same values.
		if(currentConversationDoc == null)
		{
			SetLanguageToEnglish();
		}
		
		Debug.Log("Building all strings");
		
		
		// A new array is built on each rebuild instead of being edited in place. Code that kept a
		// reference to the earlier array still sees the previous language's names.
		languages =  new string[]	
		{
			GetLocTextWithKey("English"),
			GetLocTextWithKey("French"),
			GetLocTextWithKey("Italian"),
			GetLocTextWithKey("German"),
			GetLocTextWithKey("Spanish")
		};
		
		
		// The settings labels lose their key-name defaults here and take the loaded file's
		// wording.
		ScreenResolution = GetLocTextWithKey("ScreenResolution");
		Apply = GetLocTextWithKey("Apply");
		Language = GetLocTextWithKey("Language");
		Windowed = GetLocTextWithKey("Windowed");
		


		// These field and key names match one for one. backButton and the back field below are
		// separate fields with separate keys, even though both default to Back.
		leftMouse = GetLocTextWithKey("leftMouse");
		 rightMouse = GetLocTextWithKey("rightMouse");
		 MiddleMouse = GetLocTextWithKey("MiddleMouse");
		space = GetLocTextWithKey("space");
		 escape = GetLocTextWithKey("escape");
		 shift = GetLocTextWithKey("shift");
		leftStick = GetLocTextWithKey("leftStick");
		rightStick = GetLocTextWithKey("rightStick");
		 leftTrigger = GetLocTextWithKey("leftTrigger");
		 rightTrigger = GetLocTextWithKey("rightTrigger");
		leftBumper = GetLocTextWithKey("leftBumper");
		rightBumper = GetLocTextWithKey("rightBumper");
		 start = GetLocTextWithKey("start");
		backButton = GetLocTextWithKey("backButton");
		
		 status_PrimaryOperating = GetLocTextWithKey("status_PrimaryOperating");
		 status_BootingKernal = GetLocTextWithKey("status_BootingKernal");
		
		rule1 = GetLocTextWithKey("rule1");
		 rule2 = GetLocTextWithKey("rule2");
		 rule3 = GetLocTextWithKey("rule3");
		
		 finalString = GetLocTextWithKey("finalString");
		 makeYourSelection = GetLocTextWithKey("makeYourSelection");
		 Cancel = GetLocTextWithKey("Cancel");
		
		Nwork = GetLocTextWithKey("Nwork");
		
		Interact = GetLocTextWithKey("Interact");

		networkInterfaceDisabled = GetLocTextWithKey("networkInterfaceDisabled");
		
		shieldEnabled = GetLocTextWithKey("shieldEnabled");
		
		Shield = GetLocTextWithKey("Shield");

		lifeSupport = GetLocTextWithKey("lifeSupport");
		weapon = GetLocTextWithKey("weapon");
		
		localInventoryObjects = GetLocTextWithKey("localInventoryObjects");
		localInventoryObjectsText = GetLocTextWithKey("localInventoryObjectsText");
		
		viewingLogsTitle = GetLocTextWithKey("viewingLogsTitle");
		viewingLogsText = GetLocTextWithKey("viewingLogsText");
		
		TakeDowns = GetLocTextWithKey("TakeDowns");
		TakeDownTutorial = GetLocTextWithKey("TakeDownTutorial");
		
		
		weaponChargeTutorial = GetLocTextWithKey("weaponChargeTutorial");
		weaponCharge = GetLocTextWithKey("weaponCharge");
		flashLightLaserSight = GetLocTextWithKey("flashLightLaserSight");
		laserSightTutorial = GetLocTextWithKey("laserSightTutorial");

		UseCoverWisely = GetLocTextWithKey("UseCoverWisely");
		EnemiesAreStrong = GetLocTextWithKey("EnemiesAreStrong");
	
		AimingAndShooting = GetLocTextWithKey("AimingAndShooting");
		WhenReadyFire = GetLocTextWithKey("WhenReadyFire");
	
			
		OperatingSystem = GetLocTextWithKey("OperatingSystem");
		WelcomeToOS = GetLocTextWithKey("WelcomeToOS");
		
		CheckYourCamoSystem = GetLocTextWithKey("CheckYourCamoSystem");
		SelectCamo = GetLocTextWithKey("SelectCamo");
		
		CheckYourNetwork = GetLocTextWithKey("CheckYourNetwork");
		SelectYourNetwork = GetLocTextWithKey("SelectYourNetwork");
		
		ExamineTwoPoints = GetLocTextWithKey("ExamineTwoPoints");
		
		AccessRestricted = GetLocTextWithKey("AccessRestricted");
		OrganicOfficerRequired = GetLocTextWithKey("OrganicOfficerRequired");
		
		AutomaticOverride = GetLocTextWithKey("AutomaticOverride");
		
		SubsystemActive = GetLocTextWithKey("SubsystemActive");
		SubsystemOnlineAndWorking = GetLocTextWithKey("SubsystemOnlineAndWorking");
		
		SubsystemDamaged = GetLocTextWithKey("SubsystemDamaged");
		ThisSystemHasBeenDamaged = GetLocTextWithKey("ThisSystemHasBeenDamaged");
		
		// The field keeps its name whatever the loaded text says. The element PublicDeathImminent
		// supplies the title, and CriteriaForOverrideHasBeenMet supplies the text paired with it.
		PublicDeathImminent = GetLocTextWithKey("PublicDeathImminent");
		CriteriaForOverrideHasBeenMet = GetLocTextWithKey("CriteriaForOverrideHasBeenMet");
		
		Attention = GetLocTextWithKey("Attention");
		Enabled = GetLocTextWithKey("Enabled");
		Damaged = GetLocTextWithKey("Damaged");
		Restricted = GetLocTextWithKey("Restricted");
		
		NetworkInterface = GetLocTextWithKey("NetworkInterface");
		CamouflageSystem = GetLocTextWithKey("CamouflageSystem");
		
		MotionAccelerator = GetLocTextWithKey("MotionAccelerator");
		PowerAssistMovement = GetLocTextWithKey("PowerAssistMovement");
		
		PowerTransferBypass = GetLocTextWithKey("PowerTransferBypass");
		Thrusters = GetLocTextWithKey("Thrusters");
		
		AntimatterShielding = GetLocTextWithKey("AntimatterShielding");
		HealthMonitor = GetLocTextWithKey("HealthMonitor");
			
		JaldeBexPresents = GetLocTextWithKey("JaldeBexPresents");

		LandingSuccessful = GetLocTextWithKey("LandingSuccessful");
		HealthMonitorOffline = GetLocTextWithKey("HealthMonitorOffline");
		logEntryDeleted = GetLocTextWithKey("logEntryDeleted");

		 UserDeathImminent = GetLocTextWithKey("UserDeathImminent");
		
		CamoRequired = GetLocTextWithKey("CamoRequired");
		
		StatusScreenUpdated = GetLocTextWithKey("StatusScreenUpdated");
		
		IntrusionDetected = GetLocTextWithKey("IntrusionDetected");
		NetworkSuiteRequired = GetLocTextWithKey("NetworkSuiteRequired");
		
		BossName = GetLocTextWithKey("BossName");
		
		 back = GetLocTextWithKey("back");
		
		quit = GetLocTextWithKey("quit");
		next = GetLocTextWithKey("next");
		 continueGame = GetLocTextWithKey("continueGame");
		
		// The loaded text comes back from InnerText with any escaped angle brackets already
		// decoded, ready to display.
		selectNextToContinue = GetLocTextWithKey("selectNextToContinue");
		
		
		thatDoesntWork = GetLocTextWithKey("thatDoesntWork");
		 IveAlreadyDoneThat = GetLocTextWithKey("IveAlreadyDoneThat");
		 cantReachItFromHere = GetLocTextWithKey("cantReachItFromHere");
		iCantPickThatUp = GetLocTextWithKey("iCantPickThatUp");
		iCantInterface = GetLocTextWithKey("iCantInterface");
		 iCant = GetLocTextWithKey("iCant");
		
		 readEntry1 = GetLocTextWithKey("readEntry1");
		 readEntry2 = GetLocTextWithKey("readEntry2");
		 readEntry3 = GetLocTextWithKey("readEntry3");
		 readEntry4 = GetLocTextWithKey("readEntry4");
		 readEntry5 = GetLocTextWithKey("readEntry5");
		readEntry6 = GetLocTextWithKey("readEntry6");
		
		loading = GetLocTextWithKey("loading");		
		 saving = GetLocTextWithKey("saving");		
		savesProgressAutomatically = GetLocTextWithKey("savesProgressAutomatically");	
		
		
		toBeContinued = GetLocTextWithKey("toBeContinued");
		
		securityCardMap1Name = GetLocTextWithKey("securityCardMap1Name");
		
		securityCardMat1Description = GetLocTextWithKey("securityCardMat1Description");

		 securityCardMap1Investigate = GetLocTextWithKey("securityCardMap1Investigate");
		
		DPLvl2SecurityPannelFixed = GetLocTextWithKey("DPLvl2SecurityPannelFixed");
		
		Unlocks_Gun1 = GetLocTextWithKey("Unlocks_Gun1");
		 Unlocks_Gun2 = GetLocTextWithKey("Unlocks_Gun2");
		 Unlocks_Gun3 = GetLocTextWithKey("Unlocks_Gun3");
		Unlocks_Gun4 =  GetLocTextWithKey("Unlocks_Gun4");
		
		securityPowerCell = GetLocTextWithKey("securityPowerCell");
		 panWithBlood = GetLocTextWithKey("panWithBlood");
		 ARIDPowerCell = GetLocTextWithKey("ARIDPowerCell");
		GoldWire = GetLocTextWithKey("GoldWire");
		corpseHead = GetLocTextWithKey("corpseHead");
		SomeWireIRemoved = GetLocTextWithKey("SomeWireIRemoved");
		Flies = GetLocTextWithKey("Flies");
		GlassJarBlood = GetLocTextWithKey("GlassJarBlood");
		JarSyrup = GetLocTextWithKey("JarSyrup");
		FishGuts = GetLocTextWithKey("FishGuts");

		 lvl2KitchenVaseFlowers = GetLocTextWithKey("lvl2KitchenVaseFlowers");
		lvl2KitchenBurnedHead = GetLocTextWithKey("lvl2KitchenBurnedHead");
		lvl2GroceryEBoxOpened = GetLocTextWithKey("lvl2GroceryEBoxOpened");
		
		attemptToUseGoldCoinOnEBox = GetLocTextWithKey("attemptToUseGoldCoinOnEBox");
		
		
		domesticElevatorEasyMode = GetLocTextWithKey("domesticElevatorEasyMode");
		
		cantNetworkTheresASwitch = GetLocTextWithKey("cantNetworkTheresASwitch");
		
		 iShouldLeaveThem = GetLocTextWithKey("iShouldLeaveThem");
		
		iDontWantToCauseAnExplosionHere = GetLocTextWithKey("iDontWantToCauseAnExplosionHere");
		
		iShouldJustTalk = GetLocTextWithKey("iShouldJustTalk");
		
		coffeeSecreted = GetLocTextWithKey("coffeeSecreted");
		
		 itsWorkingFine = GetLocTextWithKey("itsWorkingFine");
		
		openEBox = GetLocTextWithKey("openEBox");
		
		
		thePowersWorking = GetLocTextWithKey("thePowersWorking");
		
		 itsAlreadyOpen = GetLocTextWithKey("itsAlreadyOpen");
		cutWireHint = GetLocTextWithKey("cutWireHint");
		
		wontUsedBottomElevator = GetLocTextWithKey("wontUsedBottomElevator");
		
		wireSpoolGroundLoose1 = GetLocTextWithKey("wireSpoolGroundLoose1");
		
		 pickupPowerfulPowerCell = GetLocTextWithKey("pickupPowerfulPowerCell");
		
		 seenFish1 = GetLocTextWithKey("seenFish1");
		
		 seenFish2 = GetLocTextWithKey("seenFish2");
		
		 smellLikeFish = GetLocTextWithKey("smellLikeFish");
		
		 fishGutsNotEnough = GetLocTextWithKey("fishGutsNotEnough");
		
		 itsJustWater = GetLocTextWithKey("itsJustWater");
		
		fishLovesMe = GetLocTextWithKey("fishLovesMe");
		
		
		 usedGuts = GetLocTextWithKey("usedGuts");
		
		
		lvl2HeadPickupRefusal = GetLocTextWithKey("lvl2HeadPickupRefusal");
		
		lvl2DomesticNurseryBroken = GetLocTextWithKey("lvl2DomesticNurseryBroken");
		
		 labsMainframeAvatarDPText2 = GetLocTextWithKey("labsMainframeAvatarDPText2");
		
		itCantBeReasonedWith = GetLocTextWithKey("itCantBeReasonedWith");
		
		IShouldLetTheDoorOpen = GetLocTextWithKey("IShouldLetTheDoorOpen");
		
		iCantSneekUp = GetLocTextWithKey("iCantSneekUp");
		
		
		
		WeaponDamaged = GetLocTextWithKey("WeaponDamaged");
		
		 CamoSystemActivated = GetLocTextWithKey("CamoSystemActivated");
		
		 ImBlocked = GetLocTextWithKey("ImBlocked");
		
		 TheyllBeDangerous = GetLocTextWithKey("TheyllBeDangerous");

		 ImTooFarAway = GetLocTextWithKey("ImTooFarAway");

		 WeaponStillWorks = GetLocTextWithKey("WeaponStillWorks");

		gatheringARIDBlood = GetLocTextWithKey("gatheringARIDBlood");

		 couldGatherBlood = GetLocTextWithKey("couldGatherBlood");

		 drawOutTheAnimal = GetLocTextWithKey("drawOutTheAnimal");

		removedHisCell = GetLocTextWithKey("removedHisCell");

		 cloakingSystemBackOnline = GetLocTextWithKey("cloakingSystemBackOnline");

		 systemIsNowPowered = GetLocTextWithKey("systemIsNowPowered");

		gunWithShootMeNow = GetLocTextWithKey("gunWithShootMeNow");

		motionSensorLiveGun = GetLocTextWithKey("motionSensorLiveGun");

		 alreadyEngaged = GetLocTextWithKey("alreadyEngaged");

		IShouldPutSomethingInIt = GetLocTextWithKey("IShouldPutSomethingInIt");
		
		itsStillAttached = GetLocTextWithKey("itsStillAttached");

		IllLoostenThisUp = GetLocTextWithKey("IllLoostenThisUp");

		NeedMoreTorque = GetLocTextWithKey("NeedMoreTorque");

		iCantTalkToThat = GetLocTextWithKey("iCantTalkToThat");

		itsSeized = GetLocTextWithKey("itsSeized");
		
		 poundedIntoWire = GetLocTextWithKey("poundedIntoWire");
		
		itsClosed = GetLocTextWithKey("itsClosed");
		
		corpseHeadNoNeuralImplants = GetLocTextWithKey("corpseHeadNoNeuralImplants");
		
		corpseHeadWonTalkBack = GetLocTextWithKey("corpseHeadWonTalkBack");
		
		
		stillMeatLeft = GetLocTextWithKey("stillMeatLeft");

		fishDeadCanGoInWater = GetLocTextWithKey("fishDeadCanGoInWater");

		trackIsBroken = GetLocTextWithKey("trackIsBroken");

		iCanSeeLightsInTheBreakRoom = GetLocTextWithKey("iCanSeeLightsInTheBreakRoom");

		slugsKeepSpawning = GetLocTextWithKey("slugsKeepSpawning");
		
		
		
		yes = GetLocTextWithKey("yes");
		no = GetLocTextWithKey("no");
		
		MaintenenceInstructions = GetLocTextWithKey("MaintenenceInstructions");
		Description = GetLocTextWithKey("Description");
		Status = GetLocTextWithKey("Status");
		 CurrentSetting = GetLocTextWithKey("CurrentSetting");
		 AllSystemsNominal = GetLocTextWithKey("AllSystemsNominal");
		
		
		 // These keys follow the Qn and Rn pattern of their fields. The R4_DMG_S lookup sits
		 // between Q4 and R4_D, but the order matters only when a key is missing.
		 lvl2DomesticTerminal1 = GetLocTextWithKey("lvl2DomesticTerminal1");
		 lvl2DomesticTerminalQ1 = GetLocTextWithKey("lvl2DomesticTerminalQ1");
		 lvl2DomesticTerminalR1_D = GetLocTextWithKey("lvl2DomesticTerminalR1_D");
		 lvl2DomesticTerminalR1_M = GetLocTextWithKey("lvl2DomesticTerminalR1_M");
		
		 lvl2DomesticTerminalQ2 = GetLocTextWithKey("lvl2DomesticTerminalQ2");
		 lvl2DomesticTerminalR2_D = GetLocTextWithKey("lvl2DomesticTerminalR2_D");
		 lvl2DomesticTerminalR2_M = GetLocTextWithKey("lvl2DomesticTerminalR2_M");
		
		 lvl2DomesticTerminalQ3 = GetLocTextWithKey("lvl2DomesticTerminalQ3");
		 lvl2DomesticTerminalR3_D = GetLocTextWithKey("lvl2DomesticTerminalR3_D");
		 lvl2DomesticTerminalR3_M = GetLocTextWithKey("lvl2DomesticTerminalR3_M");
		
		 lvl2DomesticTerminalQ4 = GetLocTextWithKey("lvl2DomesticTerminalQ4");
		 lvl2DomesticTerminalR4_DMG_S = GetLocTextWithKey("lvl2DomesticTerminalR4_DMG_S");
		 lvl2DomesticTerminalR4_D = GetLocTextWithKey("lvl2DomesticTerminalR4_D");
		 lvl2DomesticTerminalR4_M = GetLocTextWithKey("lvl2DomesticTerminalR4_M");
		
		
		
		
		 lvl2DomesticTerminalManuallySetDate = GetLocTextWithKey("lvl2DomesticTerminalManuallySetDate");
		
		 lvl2DomesticTerminalSeasonSpring = GetLocTextWithKey("lvl2DomesticTerminalSeasonSpring");
		 lvl2DomesticTerminalSeasonSummer = GetLocTextWithKey("lvl2DomesticTerminalSeasonSummer");
		 lvl2DomesticTerminalSeasonAutumn = GetLocTextWithKey("lvl2DomesticTerminalSeasonAutumn");
		 lvl2DomesticTerminalSeasonWinter = GetLocTextWithKey("lvl2DomesticTerminalSeasonWinter");
		
		// Each key here must exist in every strings file whatever the field's default holds,
		// because a missing element throws rather than keeping the default.
		Log_Duct = GetLocTextWithKey("Log_Duct");
		 lvl2DuctsNote = GetLocTextWithKey("lvl2DuctsNote");
		 lvl2DuctsNote2 = GetLocTextWithKey("lvl2DuctsNote2");
		 lvl2DuctsNote3 = GetLocTextWithKey("lvl2DuctsNote3");
		
		 lvl2SuperConductorNote = GetLocTextWithKey("lvl2SuperConductorNote");
		 lvl2SuperConductorNote_2 = GetLocTextWithKey("lvl2SuperConductorNote_2");
		lvl2SuperConductorNote2 = GetLocTextWithKey("lvl2SuperConductorNote2");
		lvl2SuperConductorNote3 = GetLocTextWithKey("lvl2SuperConductorNote3");
		
		brian = GetLocTextWithKey("brian");
		
		lvl2MaintenenceTerminationNotice = GetLocTextWithKey("lvl2MaintenenceTerminationNotice");
		
		lvl2MaintenenceTerminationNotice_2 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice_2");
		
		lvl2MaintenenceTerminationNotice_3 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice_3");
		lvl2MaintenenceTerminationNotice_4 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice_4");
		
		lvl2MaintenenceTerminationNotice2 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice2");
		
		lvl2MaintenenceTerminationNotice2_2 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice2_2");
		lvl2MaintenenceTerminationNotice2_3 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice2_3");
		lvl2MaintenenceTerminationNotice2_4 = GetLocTextWithKey("lvl2MaintenenceTerminationNotice2_4");
		
		lvl2MaintenencePowerCellNotice = GetLocTextWithKey("lvl2MaintenencePowerCellNotice");
		
		lvl2MaintenencePowerCellNotice_2 = GetLocTextWithKey("lvl2MaintenencePowerCellNotice_2");
		
		lvl2MaintenencePowerCellNotice_3 = GetLocTextWithKey("lvl2MaintenencePowerCellNotice_3");
		lvl2MaintenencePowerCellNotice_4 = GetLocTextWithKey("lvl2MaintenencePowerCellNotice_4");
		
	
		
		
		
		labChemicalsNote = GetLocTextWithKey("labChemicalsNote");
		labChemicalsNote2 = GetLocTextWithKey("labChemicalsNote2");
		
		
		
		 observationPDAIntro = GetLocTextWithKey("observationPDAIntro");
			
		observationPDAEntry1 = GetLocTextWithKey("observationPDAEntry1");
		
		observationPDAEntry1_2 = GetLocTextWithKey("observationPDAEntry1_2");
		
		observationPDAEntry2 = GetLocTextWithKey("observationPDAEntry2");
		
		observationPDAEntry2_2 = GetLocTextWithKey("observationPDAEntry2_2");
		
		observationPDAEntry3 = GetLocTextWithKey("observationPDAEntry3");
		
		observationPDAEntry4 = GetLocTextWithKey("observationPDAEntry4");
		
		observationPDAEntry4_2 = GetLocTextWithKey("observationPDAEntry4_2");
		
		observationPDAEntry5 = GetLocTextWithKey("observationPDAEntry5");
		
		observationPDAEntry5_2 = GetLocTextWithKey("observationPDAEntry5_2");
		
		
		
		TheJawFish = GetLocTextWithKey("TheJawFish");
		
		// The log bodies are ordinary lookups; InnerText returns each whole element as one string.
		FishLog = GetLocTextWithKey("FishLog");
		
		FishLog2 = GetLocTextWithKey("FishLog2");
		
		TheHiveSlug = GetLocTextWithKey("TheHiveSlug");
		
		SlugLog = GetLocTextWithKey("SlugLog");
		
		SlugLog2 = GetLocTextWithKey("SlugLog2");
		
		SlugLog3 = GetLocTextWithKey("SlugLog3");
		
		mainframeTerminal = GetLocTextWithKey("mainframeTerminal");
		mainframeTerminal2 = GetLocTextWithKey("mainframeTerminal2");
		mainframeTerminal3 = GetLocTextWithKey("mainframeTerminal3");
		mainframeTerminal_Sub_1 = GetLocTextWithKey("mainframeTerminal_Sub_1");
		mainframeTerminal_Sub_2 = GetLocTextWithKey("mainframeTerminal_Sub_2");
		mainframeTerminal_Sub_3 = GetLocTextWithKey("mainframeTerminal_Sub_3");
		mainframeTerminal_Sub_4 = GetLocTextWithKey("mainframeTerminal_Sub_4");
		
		accessingSubsystem = GetLocTextWithKey("accessingSubsystem");
		loggingOut = GetLocTextWithKey("loggingOut");
		cancelLoadingAndReturn = GetLocTextWithKey("cancelLoadingAndReturn");
		
		
		
		 RunOSKernal = GetLocTextWithKey("RunOSKernal");
		 RunLogView = GetLocTextWithKey("RunLogView");
		 RunSettings = GetLocTextWithKey("RunSettings");
		 Exit = GetLocTextWithKey("Exit");
		 RunMainMenu = GetLocTextWithKey("RunMainMenu");
		RunMenu = GetLocTextWithKey("RunMenu");
		
		DataLogs = GetLocTextWithKey("DataLogs");
		Settings = GetLocTextWithKey("Settings");
		ExitToMenu = GetLocTextWithKey("ExitToMenu");
			
		NotCollectedLogs = GetLocTextWithKey("NotCollectedLogs");
			
		AreYouSureLoseUnsavedProgress = GetLocTextWithKey("AreYouSureLoseUnsavedProgress");
		NoReturnToGame = GetLocTextWithKey("NoReturnToGame");
		YesExit = GetLocTextWithKey("YesExit");
	
		
		bootLoader= GetLocTextWithKey("bootLoader");
		StartNewGame = GetLocTextWithKey("StartNewGame");
		Play = GetLocTextWithKey("Play");
		Credits = GetLocTextWithKey("Credits");		
		ContinueGame = GetLocTextWithKey("ContinueGame");
		
		
		StartNewGameWarning = GetLocTextWithKey("StartNewGameWarning");
		AreYouSureYouWantToDoThis = GetLocTextWithKey("AreYouSureYouWantToDoThis");
		
	
		
		
		ScrollToSeeBackers = GetLocTextWithKey("ScrollToSeeBackers");
		
		
		RaiseBrightness = GetLocTextWithKey("RaiseBrightness");
		 SetThisLow = GetLocTextWithKey("SetThisLow");
		
		
		 LoadingMainMenu = GetLocTextWithKey("LoadingMainMenu");
		RunTheFall = GetLocTextWithKey("RunTheFall");
		LoadingSavedData = GetLocTextWithKey("LoadingSavedData");
		 LoadingSavedGame = GetLocTextWithKey("LoadingSavedGame");
		 StartingNewGame = GetLocTextWithKey("StartingNewGame");
		SavedDataFound = GetLocTextWithKey("SavedDataFound");
		LoadingCredits = GetLocTextWithKey("LoadingCredits");
		LoadingBrightness = GetLocTextWithKey("LoadingBrightness");
		
		
		
		// Called after every plain field is set and before RebuildTutorialStrings, which reads the
		// Inputs key-name strings. Whatever Inputs updates here is in place before the tutorial
		// prompts are built.
		Inputs.RebuildAllStrings();

		// Runs last, so tutorial prompts are built from the language just loaded and the Inputs
		// strings as they stand after the call above.
		RebuildTutorialStrings();


		
	}
	
	
	/// <summary>
	/// Reloads each tutorial template from the strings file, then fills its '#' from Inputs.
	/// Reloading first makes repeated calls work: once the '#' is gone, replacing on the stored
	/// field again would change nothing. Called on its own after an Inputs binding string changes,
	/// it refreshes the prompts. With nothing loaded, its first lookup runs a full rebuild, which
	/// calls this method once before this call continues.
	/// </summary>
	public static void RebuildTutorialStrings()
	{
		// Each lookup restores the raw template with its '#', so the replacements below always
		// start from freshly loaded text.
		LookAroundWith = GetLocTextWithKey("LookAroundWith");
		HoldToInteract = GetLocTextWithKey("HoldToInteract");
		PressToVault = GetLocTextWithKey("PressToVault");
		PressActivate = GetLocTextWithKey("PressActivate");
		PressToActivate = GetLocTextWithKey("PressToActivate");
		HoldToSkip = GetLocTextWithKey("HoldToSkip");
		PressToGoBack = GetLocTextWithKey("PressToGoBack");
		PressToReload = GetLocTextWithKey("PressToReload");
		PressToKillRobots = GetLocTextWithKey("PressToKillRobots");
		PressToKillRobotsLine2 = GetLocTextWithKey("PressToKillRobotsLine2");
		UseToMove = GetLocTextWithKey("UseToMove");
		HoldToCloak = GetLocTextWithKey("HoldToCloak");
		PressToTakeDown = GetLocTextWithKey("PressToTakeDown");
		YouHaveWeapon = GetLocTextWithKey("YouHaveWeapon");
		WeaponTutorial1 = GetLocTextWithKey("WeaponTutorial1");
		WeaponTutorial2 = GetLocTextWithKey("WeaponTutorial2");
		WeaponTutorial3 = GetLocTextWithKey("WeaponTutorial3");
		FlashlightTutorial1 = GetLocTextWithKey("FlashlightTutorial1");
		FlashlightTutorial2 = GetLocTextWithKey("FlashlightTutorial2");
		UseStairsUp = GetLocTextWithKey("UseStairsUp");
		UseStairsDown = GetLocTextWithKey("UseStairsDown");
		UseLadderUp = GetLocTextWithKey("UseLadderUp");
		UseLadderDown = GetLocTextWithKey("UseLadderDown");
		UseLadderBoth = GetLocTextWithKey("UseLadderBoth");
		SemiAutoTutorial1 = GetLocTextWithKey("SemiAutoTutorial1");
		SemiAutoTutorial2 = GetLocTextWithKey("SemiAutoTutorial2");
		UseCamoCombat1 = GetLocTextWithKey("UseCamoCombat1");
		UseCamoCombat2 = GetLocTextWithKey("UseCamoCombat2");
		HoldToEnterCover = GetLocTextWithKey("HoldToEnterCover");
		TapToEnterVerticalCover = GetLocTextWithKey("TapToEnterVerticalCover");
		PressAgainToExit = GetLocTextWithKey("PressAgainToExit");
		PressToCheckStatus = GetLocTextWithKey("PressToCheckStatus");
	
	
	
	
	
		// String.Replace changes every '#', not only the first, so a translation with two of them
		// gets the control name twice. A null Inputs string removes the '#' and leaves empty
		// brackets.
		LookAroundWith = LookAroundWith.Replace("#",Inputs.keyDrawString);
		// HoldToInteract gets keyDataPointMenuString, a different Inputs field from the activate
		// key used by the continue prompts.
		HoldToInteract = HoldToInteract.Replace("#",Inputs.keyDataPointMenuString);
		PressToVault = PressToVault.Replace("#",Inputs.keyVaultString);
		// PressActivate, PressToActivate, HoldToSkip, PressToReload and PressToKillRobots all take
		// keyActivateString, so changing that one Inputs string changes all five prompts.
		PressActivate = PressActivate.Replace("#",Inputs.keyActivateString);
		PressToActivate = PressToActivate.Replace("#",Inputs.keyActivateString);
		HoldToSkip = HoldToSkip.Replace("#",Inputs.keyActivateString);
		PressToGoBack = PressToGoBack.Replace("#",Inputs.keyBackString);
		PressToReload = PressToReload.Replace("#",Inputs.keyActivateString);
		PressToKillRobots = PressToKillRobots.Replace("#",Inputs.keyActivateString);
		// UseToMove takes keyMoveString. For a stick binding, a value such as Right Stick produces
		// "Use [Right Stick] to move."
		UseToMove = UseToMove.Replace("#",Inputs.keyMoveString);
		// HoldToCloak, UseCamoCombat2 and HoldToEnterCover all receive keyHideString, so cloaking
		// and entering cover show the same control.
		HoldToCloak = HoldToCloak.Replace("#",Inputs.keyHideString);
		PressToTakeDown = PressToTakeDown.Replace("#",Inputs.keyTakeDownString);
		// WeaponTutorial1 receives keyDrawString, the same value as LookAroundWith, while
		// WeaponTutorial2 and SemiAutoTutorial2 below receive keyFireString.
		WeaponTutorial1 = WeaponTutorial1.Replace("#",Inputs.keyDrawString);
		WeaponTutorial2 = WeaponTutorial2.Replace("#",Inputs.keyFireString);
		FlashlightTutorial2 = FlashlightTutorial2.Replace("#",Inputs.keyFlashlightString);
		// Stairs and ladders share the two stair keys: UseStairsUp and UseLadderUp get
		// keyStairsUpString, while UseStairsDown and UseLadderDown get keyStairsDownString.
		UseStairsUp = UseStairsUp.Replace("#",Inputs.keyStairsUpString);
		UseStairsDown = UseStairsDown.Replace("#",Inputs.keyStairsDownString);
		UseLadderUp = UseLadderUp.Replace("#",Inputs.keyStairsUpString);
		UseLadderDown = UseLadderDown.Replace("#",Inputs.keyStairsDownString);
		// UseLadderBoth receives only keyStairsUpString, so its single '#' shows the up control.
		UseLadderBoth = UseLadderBoth.Replace("#",Inputs.keyStairsUpString);
		SemiAutoTutorial2 = SemiAutoTutorial2.Replace("#",Inputs.keyFireString);
		UseCamoCombat2 = UseCamoCombat2.Replace("#",Inputs.keyHideString);
		HoldToEnterCover = HoldToEnterCover.Replace("#",Inputs.keyHideString);
		// TapToEnterVerticalCover uses keyVerticalCoverString, separate from keyHideString, which
		// fills the other cover prompt.
		TapToEnterVerticalCover = TapToEnterVerticalCover.Replace("#",Inputs.keyVerticalCoverString);
		// PressAgainToExit and PressToCheckStatus both receive keyStatusScreenString, so they name
		// the same control.
		PressAgainToExit = PressAgainToExit.Replace("#",Inputs.keyStatusScreenString);
		PressToCheckStatus = PressToCheckStatus.Replace("#",Inputs.keyStatusScreenString);
	}
}
