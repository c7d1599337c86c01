/*
 * Describes one sound clip. ReturnClip packs the static name, volume and loop into a new
 * WwiseClipInfo, and fixed getters supply its settings.
 */
using UnityEngine;
public class ArmyRobot_Idle_04_Asset
{
	public static string clipName = "ArmyRobot_Idle_04";
	public static float volume = 1;
	/// <summary>
	/// Unassigned, so false until some caller sets it.
	/// </summary>
	public static bool loop;
	public static WwiseClipInfo ReturnClip()
	{
		WwiseClipInfo wwiseClipInfo = new WwiseClipInfo( clipName,  volume,  1,  loop,  string.Empty);
			return wwiseClipInfo;}
	public static string ReturnStateGroupName()
	{
		return string.Empty;
	}
	public static float ReturnFadeInTime()
	{
		return 2;
	}
	public static float ReturnAttenuation()
	{
		return 500;
	}
	public static AudioBus ReturnBusInstance()
	{
		return Master_Audio_Bus_Bus.instance;
	}
}
