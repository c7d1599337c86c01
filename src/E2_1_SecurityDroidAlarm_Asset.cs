/// <summary>
/// Supplies a non-looping clip at volume 1 on the ambience bus with attenuation 22.5. ReturnClip
/// reads the static fields on each call, so edits to them apply to every clip built afterwards.
/// </summary>
public class E2_1_SecurityDroidAlarm_Asset {

	public static string clipName = "E2_1_SecurityDroidAlarm";
    public static float volume = 1;
    public static bool loop;
    
    public static WwiseClipInfo ReturnClip()
    {
        return new WwiseClipInfo(clipName, volume, 1, loop);
    }
    
    public static string ReturnStateGroupName()     {
        return string.Empty;
    }
    
    public static float ReturnFadeInTime()
    {
        return 2f;
    }
    
    public static float ReturnAttenuation()
    {
        return 22.5f;
    }
    
    public static AudioBus ReturnBusInstance()
    {
        return Ambience_Bus.instance;
    }

};
