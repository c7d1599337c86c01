/// <summary>
/// Picks one of the three Area2_BloodDripCollecting clips at random and scales its volume. With int
/// bounds, UnityEngine.Random.Range excludes the upper bound, so the index is 0, 1 or 2, each
/// equally likely. The chosen asset returns volume 1, which times 0.5623413 gives 0.5623413. This
/// class reports attenuation 30 on the player bus, not the 500 and master bus of the drip assets.
/// </summary>
public class E2_2_SlugBloodDripGlass_Asset {

	public static float volume = 0.5623413f;
	
	public static WwiseClipInfo ReturnClip()
	{
		var clipIndex = UnityEngine.Random.Range(0, 3);
		
		if (clipIndex == 0)
		{
			var clip = Area2_BloodDripCollecting_1_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		if (clipIndex == 1)
		{
			var clip = Area2_BloodDripCollecting_2_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		if (clipIndex == 2)
		{
			var clip = Area2_BloodDripCollecting_3_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		
		var defaultClip = Area2_BloodDripCollecting_1_Asset.ReturnClip();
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
};
