/*
 * Chooses the layer clip for the Area1_Ambience_Layer group from AudioWrapper.Area1_Ambience, the
 * same value Area1_Ambience_Asset reads, then applies the state name and this class's volume.
 */
using UnityEngine;

public class Area1_Ambience_Layer_Asset{
	
	public static float volume = 1f;
	
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo returnValue;

		switch( AudioWrapper.Area1_Ambience )
		{
			case "bottom":
				 returnValue = Area1_AmbientLayer_Asset.ReturnClip();
				 returnValue.initialStateName = "bottom";
				 // Example: Area1_AmbientLayer_Asset's 0.5011872 times volume 1 stays 0.5011872;
				 // only initialStateName separates this case from "main".
				 returnValue.volume *= volume;
				 return returnValue;
		
			case "main":
				 returnValue = Area1_AmbientLayer_Asset.ReturnClip();
				 returnValue.initialStateName = "main";
				 returnValue.volume *= volume;
				 return returnValue;
		
			// Any other value, "evaluator" included, gets the clip name "NULL".
			default:
				 returnValue = Area1_AmbientLayer_Asset.ReturnClip();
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
		return "Area1_Ambience_Layer";
	}
	
	public static float ReturnFadeInTime()
	{
		return 2f;
	}
}
