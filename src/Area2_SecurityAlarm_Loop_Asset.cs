/// <summary>
/// Settings for the looping clip "Area2_SecurityAlarm_Loop": ReturnClip reads the public static
/// fields on every call, so a later change to volume or loop shows up in the next WwiseClipInfo it
/// builds.
/// </summary>
public class Area2_SecurityAlarm_Loop_Asset {
	public static string clipName = "Area2_SecurityAlarm_Loop";
	public static bool loop = true;
	public static float volume = 1;

	public static WwiseClipInfo ReturnClip (){
		WwiseClipInfo info = new WwiseClipInfo(clipName, volume, 1, loop, string.Empty);
		return info;
	}

	public static string ReturnStateGroupName (){
		return string.Empty;
	}
	public static float ReturnFadeInTime (){
		return 2;
	}
	public static float ReturnAttenuation (){
		return 500;
	}
	public static AudioBus ReturnBusInstance (){
		return Master_Audio_Bus_Bus.instance;
	}
	
}
