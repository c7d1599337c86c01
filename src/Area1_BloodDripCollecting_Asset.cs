/// <summary>
/// Picks one of the three collecting-drip variants with equal odds, since integer Random.Range(0,
/// 3) yields 0, 1 or 2. It then multiplies that clip's volume by 0.4466836, and each variant starts
/// at 1, so every pick plays at 0.4466836. The variants' own attenuation and bus are not used here;
/// this class reports 15 on the player bus.
/// </summary>
public class Area1_BloodDripCollecting_Asset
{
	public static float volume = 0.4466836f;

	public static WwiseClipInfo ReturnClip()
	{
		int num = UnityEngine.Random.Range(0, 3);
		WwiseClipInfo wwiseClipInfo;
		if (num == 0)
		{
			wwiseClipInfo = Area1_BloodDripCollecting_1_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
		if (num == 1)
		{
			wwiseClipInfo = Area1_BloodDripCollecting_2_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
		if (num == 2)
		{
			wwiseClipInfo = Area1_BloodDripCollecting_3_Asset.ReturnClip();
			wwiseClipInfo.volume *= volume;
			return wwiseClipInfo;
		}
		wwiseClipInfo = Area1_BloodDripCollecting_1_Asset.ReturnClip();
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
