/// <summary>
/// One-shot clip "UI_FullScreenTutorialShow" at volume 0.5011872 on UI_Bus; each ReturnClip call
/// reads the static fields afresh, so edits to volume or loop affect later clips.
/// </summary>
public class UI_FullScreenTutorialShow_Asset {
	public static string clipName = "UI_FullScreenTutorialShow";
	public static float volume = 0.5011872f;
	public static bool loop = false;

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
		return UI_Bus.instance;
	}
	
}
