/// <summary>
/// Picks one of four egg clips at random and scales its volume. Random.Range(0, 4) with int bounds
/// returns 0 to 3 with equal chance, mapping to assets 01 to 04. Each of those returns volume 1, so
/// the result's volume is 1 × 0.6309574 = 0.6309574. The other getters give attenuation 30 and the
/// player bus, not the 500 and master bus of the individual egg assets.
/// </summary>
public class E2_5_EggDestroyed_Asset {

	public static float volume = 0.6309574f;
	
	public static WwiseClipInfo ReturnClip()
	{
		var clipIndex = UnityEngine.Random.Range(0, 4);
		
		if (clipIndex == 0)
		{
			var clip = E2_5_EggDestroyed_01_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		if (clipIndex == 1)
		{
			var clip = E2_5_EggDestroyed_02_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		if (clipIndex == 2)
		{
			var clip = E2_5_EggDestroyed_03_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		if (clipIndex == 3)
		{
			var clip = E2_5_EggDestroyed_04_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		
		var defaultClip = E2_5_EggDestroyed_01_Asset.ReturnClip();
		defaultClip.volume *= volume;
		
		return defaultClip;
    }

    public static float ReturnAttenuation()
    {
        return 30f;
    }

    public static AudioBus ReturnBusInstance()
    {
        return Player_Bus.instance;
    }

    public static float ReturnFadeInTime() {

        return 2f;
    }

    public static string ReturnStateGroupName() {
        return string.Empty;
    }
}
