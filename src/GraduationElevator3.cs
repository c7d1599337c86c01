/*
 * Ends the ride with the same idle reset as the base class.
 */
using UnityEngine;

public class GraduationElevator3 : GraduationElevator
{
	public override void EndEvent()
	{
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
}
