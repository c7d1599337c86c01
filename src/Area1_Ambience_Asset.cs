/*
 * Picks the clip for the Area1_Ambience state group from the current AudioWrapper.Area1_Ambience
 * string, records that state in initialStateName and scales the clip's volume by this class's
 * volume; the other methods return fixed group settings.
 */
using UnityEngine;

public class Area1_Ambience_Asset{
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo returnValue;

		// Cases are exact, case-sensitive string matches, and a null value falls through to
		// default. Example: "main" gives the low cave loop at volume 1 × 1 = 1.
		switch( AudioWrapper.Area1_Ambience )
		{
			case "bottom":
				 returnValue = amb_cave_airy_loop_Asset.ReturnClip();
				 returnValue.initialStateName = "bottom";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "main":
				 returnValue = amb_cave_low_loop_Asset.ReturnClip();
				 returnValue.initialStateName = "main";
				 returnValue.volume *= volume;
				 return returnValue;
			
			case "evaluator":
				 returnValue = A1_evaluator_Asset.ReturnClip();
				 returnValue.initialStateName = "evaluator";
				 returnValue.volume *= volume;
				 return returnValue;
		
			// Unmatched values keep the airy loop's other settings but get the clip name "NULL".
			default:
				 returnValue = amb_cave_airy_loop_Asset.ReturnClip();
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
		return "Area1_Ambience";
	}
	
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
