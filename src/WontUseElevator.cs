/*
 * Answers a Used message by showing a fixed on-screen text.
 */
using UnityEngine;

public class WontUseElevator : MonoBehaviour {
	
	void Used()
	{
		
		OnScreenMessages.ShowText(Strings.wontUsedBottomElevator);
	}
	
}
