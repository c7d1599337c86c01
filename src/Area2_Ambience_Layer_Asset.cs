/*
 * Selects a second layer clip for the Area2_Ambience_Layer group from the same
 * AudioWrapper.E2_Ambience value that drives Area2_Ambience_Asset, so both layers switch together.
 * Each result carries the state name and is scaled by this class's volume.
 */
using UnityEngine;

public class Area2_Ambience_Layer_Asset{
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo returnValue;

		switch( AudioWrapper.E2_Ambience )
		{
			case "Civic_Party":
				 // Civic_Party and Dom_House share the House element clip, and Civic_Main and
				 // Vents share element 01; only initialStateName tells them apart.
				 returnValue = Area2_AmbientElement_House_Asset.ReturnClip();
				 returnValue.initialStateName = "Civic_Party";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Civic_Main":
				 returnValue = Area2_AmbientElement_01_Asset.ReturnClip();
				 returnValue.initialStateName = "Civic_Main";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Labs":
				 returnValue = E2_Amb_Labs_Water_loop_Asset.ReturnClip();
				 returnValue.initialStateName = "Labs";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Recycling":
				 returnValue = Area2_AmbientElement_02_Asset.ReturnClip();
				 returnValue.initialStateName = "Recycling";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Dom_House":
				 returnValue = Area2_AmbientElement_House_Asset.ReturnClip();
				 returnValue.initialStateName = "Dom_House";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "Vents":
				 returnValue = Area2_AmbientElement_01_Asset.ReturnClip();
				 returnValue.initialStateName = "Vents";
				 returnValue.volume *= volume;
				 return returnValue;
		
			// Dom_OutsideGrocery, SecurityRoom, Opening and any other value reach this branch and
			// get the clip name "NULL".
			default:
				 returnValue = Area2_AmbientElement_House_Asset.ReturnClip();
				 returnValue.clipName = "NULL";
				 returnValue.volume *= volume;
				 return returnValue;
		}
	}
	
	public static float ReturnAttenuation()
	{
		return 500f;
	}
	
	public static AudioBus ReturnBusInstance()
	{
		return Ambience_Bus.instance;
	}

	public static string ReturnStateGroupName()
	{
		return "Area2_Ambience_Layer";
	}
	
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
