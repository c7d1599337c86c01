/*
 * A successful hack sets the static Mainframe.hacked flag.
 */
using UnityEngine;

public class LabMainframeHackable : HackableObject {

	public override void HackSuccessfulOnInheretedObject () {
		Mainframe.hacked = true;
		}
	}
