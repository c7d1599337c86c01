/// <summary>
/// Supplies a one-shot clip at full volume on the player bus with attenuation 30. Each ReturnClip
/// call builds a new WwiseClipInfo, so changing the returned object's volume leaves the static
/// field unchanged.
/// </summary>
public class E2_1_CelingPanelShot_Asset {

	public static string clipName = "E2_1_CelingPanelShot";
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
