/// <summary>
/// Chooses one of three drip variants with equal odds through integer Random.Range(0, 3). It scales
/// the chosen clip's volume from 1 to 0.2511886 and sets a random pitch between 0.8958333 and
/// 1.104167, so repeated drips sound slightly different. These edits change only the returned
/// WwiseClipInfo and leave the variants' static volume fields at 1. Attenuation is 15 on the player
/// bus.
/// </summary>
public class Area1_BloodDrip_Asset
{
	public static float volume = 0.2511886f;

	public static WwiseClipInfo ReturnClip()
	{
		int num = UnityEngine.Random.Range(0, 3);
		WwiseClipInfo wwiseClipInfo;
		if (num == 0)
		{
			wwiseClipInfo = Area1_BloodDrip_1_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			wwiseClipInfo.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
			return wwiseClipInfo;
		}
		if (num == 1)
		{
			wwiseClipInfo = Area1_BloodDrip_2_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			wwiseClipInfo.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
			return wwiseClipInfo;
		}
		if (num == 2)
		{
			wwiseClipInfo = Area1_BloodDrip_3_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			wwiseClipInfo.pitch = UnityEngine.Random.Range(0.8958333f, 1.104167f);
			return wwiseClipInfo;
		}
		wwiseClipInfo = Area1_BloodDrip_1_Asset.ReturnClip();
		wwiseClipInfo.volume *= volume;
		return wwiseClipInfo;
	}

	public static float ReturnAttenuation()
	{
		return 15f;
	}

	public static AudioBus ReturnBusInstance()
	{
		return Player_Bus.instance;
	}

	public static float ReturnFadeInTime()
	{
		return 2f;
	}

	public static string ReturnStateGroupName()
	{
		return "";
	}
}
