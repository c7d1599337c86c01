/*
 * Maps each AudioWrapper.E2_Ambience value to one E2_Amb clip class, stores the state name in
 * initialStateName and multiplies the clip's volume by this class's volume, so one field scales
 * the whole group. Bus, attenuation, group name and fade time are fixed for the group, whatever
 * the chosen clip's own methods report.
 */
using UnityEngine;

public class Area2_Ambience_Asset{
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo returnValue;

		// Matching is exact and case-sensitive; a null E2_Ambience goes to default instead of
		// throwing.
		switch( AudioWrapper.E2_Ambience )
		{
			case "Civic_Party":
				 returnValue = E2_Amb_Civic_Party_Asset.ReturnClip();
				 returnValue.initialStateName = "Civic_Party";
				 // Example: with volume set to 0.5, Civic_Party yields 0.2511886 × 0.5 ≈ 0.1256.
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Civic_Main":
				 returnValue = E2_Amb_Civic_Main_Asset.ReturnClip();
				 returnValue.initialStateName = "Civic_Main";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Dom_OutsideGrocery":
				 returnValue = E2_Amb_Dom_OutsideGrocery_Asset.ReturnClip();
				 returnValue.initialStateName = "Dom_OutsideGrocery";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Labs":
				 returnValue = E2_Amb_Labs_Asset.ReturnClip();
				 returnValue.initialStateName = "Labs";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Recycling":
				 returnValue = E2_Amb_Recycling_Asset.ReturnClip();
				 returnValue.initialStateName = "Recycling";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Dom_House":
				 returnValue = E2_Amb_Dom_House_Asset.ReturnClip();
				 returnValue.initialStateName = "Dom_House";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Vents":
				 returnValue = E2_Amb_Vents_Asset.ReturnClip();
				 returnValue.initialStateName = "Vents";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "SecurityRoom":
				 returnValue = E2_Amb_SecurityRoom_Asset.ReturnClip();
				 returnValue.initialStateName = "SecurityRoom";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Opening":
				 returnValue = E2_Amb_Opening_Asset.ReturnClip();
				 returnValue.initialStateName = "Opening";
				 returnValue.volume *= volume;
				 return returnValue;
		
			// Unmatched values reuse the Civic_Party clip's settings, with the name replaced by
			// "NULL" and initialStateName not set here.
			default:
				 returnValue = E2_Amb_Civic_Party_Asset.ReturnClip();
				 returnValue.clipName = "NULL";
				 returnValue.volume *= volume;
				 return returnValue;
		}
	}
	
	public static float ReturnAttenuation()
	{
		return 500f;
	}
			
	/// <summary>
	/// The ambience bus is returned here, although the chosen clip classes' own ReturnBusInstance
	/// gives the master bus.
	/// </summary>
	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}
	
	public static string ReturnStateGroupName()
	{
		return "Area2_Ambience";
	}
	
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
