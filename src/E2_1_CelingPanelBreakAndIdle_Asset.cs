/// <summary>
/// Supplies a non-looping clip on the player bus with attenuation 45. ReturnClip builds a
/// WwiseClipInfo from the static name, volume 1 and the loop field, which is false because it has
/// no initializer.
/// </summary>
public class E2_1_CelingPanelBreakAndIdle_Asset {

	public static string clipName = "E2_1_CelingPanelBreakAndIdle";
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
        return 45f;
    }
    
    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

};
