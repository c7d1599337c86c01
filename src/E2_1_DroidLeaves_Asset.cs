/// <summary>
/// Supplies a one-shot clip at volume 1 on the player bus with attenuation 15. The getters hold no
/// state, so callers can query the clip, bus, fade-in and attenuation in any order.
/// </summary>
public class E2_1_DroidLeaves_Asset {

	public static string clipName = "E2_1_DroidLeaves";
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
        return 15f;
    }
    
    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

};
