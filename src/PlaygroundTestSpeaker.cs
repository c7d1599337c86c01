/*
 * Civic speaker with no test of its own; any conversation end returns control to the player.
 */
using UnityEngine;
using System.Collections;
using Delegates;


public class PlaygroundTestSpeaker : CivicTestSpeaker {
	
	
	
	
	
	
	public override void DialogueEnd () {
		
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
	}
	
	public override IEnumerator CheckForTaskComplete () {
		yield return null;
		
	}
	
	public override int PassedTest () {
		return 0;
	}
	
}
