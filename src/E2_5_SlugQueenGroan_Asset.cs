/// <summary>
/// Chooses one of two groan clips at random: Random.Range(0, 2) with int bounds yields 0 or 1,
/// selecting asset 01 or 02. The chosen clip's volume of 1 is multiplied by 0.7943282 to give
/// 0.7943282. This class reports attenuation 20 on the player bus.
/// </summary>
public class E2_5_SlugQueenGroan_Asset {
    
	public static float volume = 0.7943282f;
	
	public static WwiseClipInfo ReturnClip()
	{
		var clipIndex = UnityEngine.Random.Range(0, 2);
		
		if (clipIndex == 0)
		{
			var clip = E2_5_SlugQueenGroan_01_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		if (clipIndex == 1)
		{
			var clip = E2_5_SlugQueenGroan_02_Asset.ReturnClip();
			clip.volume *= volume;
			
			return clip;
		}
		
		var defaultClip = E2_5_SlugQueenGroan_01_Asset.ReturnClip();
		defaultClip.volume *= volume;
		
		return defaultClip;
	}
	
	public static float ReturnAttenuation()
	{
        return 20f;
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
