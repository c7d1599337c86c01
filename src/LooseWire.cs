/*
 * Interactive wire that restores power. Using it walks the player over and plays a plug-in clip on
 * both the player and the wire. It then powers graduationSpeaker, turns the panel light green,
 * removes the sparks, updates the security panel text and destroys itself. WiFi and Talk only show
 * refusal messages.
 */
using UnityEngine;
using System.Collections;
using Delegates;

public class LooseWire : MonoBehaviour {

	public Animation anim;
	public AnimationClip samusPlugAnim;
	public GraduationSpeaker graduationSpeaker;
	public DataPoint securityPanel;
	public SecurityPannelLight myLight;
	public GameObject sparks;
	public GameObject soundPointBone8;

	/// <summary>
	/// Once set, it ends the loop in UpdateSoundPositionAndDestroy.
	/// </summary>
	bool fuckUpdating;

	void Used(){
		StartCoroutine( Samus.instance.WalkToTargetAndCallBack( transform.position, -0.6f, false, this, "PlayerArivedAtInteractiveObject" ) );
	}

	IEnumerator PlayerArivedAtInteractiveObject(){
		AudioWrapper.PostEvent( "E2_1_FallenWireUse", soundPointBone8);

		// The clip is added only for this use and removed afterward, leaving the player's clip set
		// unchanged.
		Samus.instance.anim.AddClip(samusPlugAnim, "plugAnim");
		Samus.instance.anim.Play("plugAnim");
		yield return new WaitForSeconds (0.75f);
		anim.Play("plug");


		while(Samus.instance.anim.IsPlaying("plugAnim")){
			yield return null;
		}



		// Set before the wire object is destroyed, so the sound loop stops.
		fuckUpdating = true;

		graduationSpeaker.hasPower = true;

		Samus.instance.anim.RemoveClip("plugAnim");
		Samus.instance.anim.Play("Idle");
		Samus.instance.transform.position = new Vector3(Samus.instance.transform.position.x -1.7f, Samus.instance.transform.position.y, Samus.instance.transform.position.z);
		Samus.state = Samus.State.Idle;

		myLight.GoGreen();

		Destroy(sparks);

		securityPanel.ChangeText(Strings.DPLvl2SecurityPannelFixed);

		AudioWrapper.PostEvent( "E2_1_WireStopSparking", soundPointBone8);


		yield return null;

		Destroy(this.gameObject);
	}

	void WiFi(){
		OnScreenMessages.ShowText(Strings.iCantInterface);
	}

	void Talk(){
		OnScreenMessages.ShowText(Strings.iCant);
	}



	IEnumerator UpdateSoundPositionAndDestroy(){

		while(!fuckUpdating){
			AudioWrapper.UpdateObjectPosition( soundPointBone8, soundPointBone8.transform );

			yield return null;
		}

	}
}
