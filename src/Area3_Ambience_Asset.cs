/*
 * Selects the clip for the Area3_Ambience group from AudioWrapper.E3_Ambience: "Opening" plays the
 * night ambience and "InDecon" the lab ambience, each tagged with its state and scaled by volume.
 */
using UnityEngine;

public class Area3_Ambience_Asset{
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo returnValue;

		switch( AudioWrapper.E3_Ambience )
		{
			case "Opening":
				 returnValue = E3_Ambience_Night_Asset.ReturnClip();
				 returnValue.initialStateName = "Opening";
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "InDecon":
				 // Example: the lab clip's 0.1778279 × volume 1 stays 0.1778279.
				 returnValue = E3_Ambience_Lab_Asset.ReturnClip();
				 returnValue.initialStateName = "InDecon";
				 returnValue.volume *= volume;
				 return returnValue;
		
			// Any other string, or null, returns the night clip's settings with the name "NULL".
			default:
				 returnValue = E3_Ambience_Night_Asset.ReturnClip();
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
		return "Area3_Ambience";
	}
	
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
