/*
 * Describes one sound clip. ReturnClip packs the static fields into a new WwiseClipInfo, so its
 * 0.562341332 volume travels with the clip.
 */
using UnityEngine;
public class DomDroid_Change_Asset
{
	public static string clipName = "DomDroid_Change";
	public static float volume = 0.562341332F;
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
		return 22.5F;
	}
	public static AudioBus ReturnBusInstance()
	{
		return NPC_Bus.instance;
	}
}
