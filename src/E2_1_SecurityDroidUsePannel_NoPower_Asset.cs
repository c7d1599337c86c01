/// <summary>
/// Supplies a non-looping clip at volume 1 on the player bus with attenuation 30. It matches
/// E2_1_SecurityDroidUsePannel_Power_Asset in every returned value except the clip name given to
/// WwiseClipInfo.
/// </summary>
public class E2_1_SecurityDroidUsePannel_NoPower_Asset {

	public static string clipName = "E2_1_SecurityDroidUsePannel_NoPower";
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
        return 30f;
    }
    
    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

};
