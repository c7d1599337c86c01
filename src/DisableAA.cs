/*
 * Removes the anti-aliasing component when the user setting is off, then itself.
 */
using UnityEngine;

public class DisableAA : MonoBehaviour {

	public Component aa;

	void Start () 
	{
		if(!UserData.antiAliasing)
		{
			Destroy(aa);
		}
		Destroy(this);
	}
}
