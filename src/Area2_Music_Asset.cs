/// <summary>
/// Chooses the Area 2 music clip from AudioWrapper's current E2_Music state. It tags the clip with
/// that state's name and multiplies its volume by this class's volume; for example, "Labs" gives
/// the Labs clip at 1 × 1 = 1 with initialStateName "Labs". Any other state gives a clip named
/// NULL, which a player built like Area1_RobotArmStash skips. The non-empty group name makes such a
/// player loop and crossfade when the state changes.
/// </summary>
public class Area2_Music_Asset
{
	public static float volume = 1f;

	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo wwiseClipInfo;
		switch (AudioWrapper.E2_Music)
		{
		case "Opening":
			wwiseClipInfo = Area2_Music_Opening_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "Opening";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "Dom_OutsideGrocery":
			wwiseClipInfo = Area2_Music_Dom_OutsideGrocery_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "Dom_OutsideGrocery";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "Labs":
			wwiseClipInfo = Area2_Music_Labs_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "Labs";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "Mainframe":
			wwiseClipInfo = Area2_Music_Mainframe_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "Mainframe";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		case "Combat":
			wwiseClipInfo = Combat_Music_Asset.ReturnClip();
			wwiseClipInfo.initialStateName = "Combat";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		// Keeps the Opening clip's other fields but renames it NULL and leaves initialStateName as
		// the constructor set it.
		default:
			wwiseClipInfo = Area2_Music_Opening_Asset.ReturnClip();
			wwiseClipInfo.clipName = "NULL";
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
	}

	public static string ReturnStateGroupName()
	{
		return "E2_Music";
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
	}

	public static float ReturnAttenuation()
	{
		return 500f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Music_Bus.instance;
	}
}
