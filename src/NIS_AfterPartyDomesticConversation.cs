/*
 * Plays a scripted encounter in which a droid drops onto a perch, flashes, and freezes mid-landing
 * while Samus holds a startle pose during a conversation. TriggerEntered registers the object for
 * saving and starts PlaySequence. PlaySequence runs LandOnPost and FlashOnLanding alongside it and
 * then opens the dialogue. DialogueEnd saves, shows the spawn points, releases Samus, lets the
 * frozen landing clip finish and sends the droid toward escapeTarget. The DomDroid_Shift
 * coroutines and the flash share droidMat, so they need PlaySequence to have fetched it first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NIS_AfterPartyDomesticConversation : SavableObject {

	public Animation droidAnim;
	public Transform droidTrans;
	public Transform perchTarget;
	public Transform escapeTarget;
	public Renderer droidRenderer;
	/// <summary>
	/// Per-instance material taken from droidRenderer in PlaySequence; it stays null until then.
	/// </summary>
	private Material droidMat;
	public GameObject otherAttackTrigger;
	public Animation crossAnim;
	public GameObject kickOffDirt;
	public GameObject[] spawnPoints;
	public Texture2D labTex;
	
	/// <summary>
	/// Restores the finished state on load: the spawn points are switched on as DialogueEnd does,
	/// and the parent object is destroyed so the encounter cannot start again.
	/// </summary>
	override public void SaveManager_Load(){
		if (spawnPoints[0]){
			foreach (GameObject g in spawnPoints){
				g.SetActive(true);
			}
		}
		Destroy(transform.parent.gameObject);
	}
	
	void TriggerEntered(){
		// Registering here lets a later save record that the encounter has played.
		SaveManager.AddGameObjectToSaveList(gameObject);
		StartCoroutine(PlaySequence());
	}
	
	public IEnumerator PlaySequence(){
		AudioWrapper.PostEvent("E2_3_DroidCrossStart", perchTarget.gameObject);
		if (otherAttackTrigger){
			Destroy(otherAttackTrigger);
		}
		// Removing this collider, and the other attack trigger above, keeps the encounter from
		// being entered again while it plays.
		Destroy(collider);
		droidTrans.gameObject.SetActive(true);
		droidMat = droidRenderer.material;
		StartCoroutine(FlashOnLanding());
		StartCoroutine(LandOnPost());
		// If Samus is doing anything but walking, transferToNIS is set and the loop waits until
		// the state becomes NIS. When walking, the switch is immediate and the speed is zeroed so
		// Samus stops in place.
		if (Samus.state != Samus.State.Walking){
			Samus.instance.transferToNIS = true;
			while (Samus.state != Samus.State.NIS){
				yield return null;
			}
		} else if (Samus.state == Samus.State.Walking){
			Samus.state = Samus.State.NIS;
			Samus.instance.currentSpeed = 0f;
		}
		
		Samus.instance.HolsterWeaponSimple();
		Samus.instance.anim.CrossFade("MotionSensorStartle");
		// After 2 seconds the clip is frozen at speed 0, which holds the startle pose through the
		// conversation; DialogueEnd sets it back to 1.
		yield return new WaitForSeconds(2f);
		Samus.instance.anim["MotionSensorStartle"].speed = 0f;
		
		DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Droid Encounter"), this);
	}

	/// <summary>
	/// The save comes first, then Samus returns to Idle. The landing clip that LandOnPost froze at
	/// 51% resumes at speed 1, and only after it ends does the droid escape and the crossing
	/// animation play.
	/// </summary>
	IEnumerator DialogueEnd(){
		SaveManager.Save();
		if (spawnPoints[0]){
			foreach (GameObject g in spawnPoints){
				g.SetActive(true);
			}
		}

		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
		
		Samus.instance.anim["MotionSensorStartle"].speed = 1f;
		Samus.instance.anim.CrossFade("Idle");
		
		droidAnim["LandOnPlayground"].speed = 1f;
		while (droidAnim.IsPlaying("LandOnPlayground"))
			yield return null;
		
		StartCoroutine(EscapeToTheCeling());
		kickOffDirt.SetActive(true);
		
		crossAnim.Play();
	}
	
	void tempMonologueCallBack(){
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		Destroy(transform.parent.gameObject);
	}

	/// <summary>
	/// Moves the droid at 20 units per second and stops once it is within 1.4 units rather than at
	/// the exact point. The 90-degree rotation after LookAt reorients the model each frame. After a
	/// 1-second pause the droid object is destroyed.
	/// </summary>
	IEnumerator EscapeToTheCeling(){
		AudioWrapper.PostEvent("E2_3_DroidCrossEnd", perchTarget.gameObject);
		droidAnim.CrossFade("Escape");
		while (Vector3.Distance(droidTrans.position, escapeTarget.position)>1.4f){
			droidTrans.position = Vector3.MoveTowards( droidTrans.position,  escapeTarget.position, Time.deltaTime*20f);
			droidTrans.LookAt(escapeTarget.position);
			droidTrans.Rotate(90f, 90f, 90f, Space.Self);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		Destroy(droidAnim.gameObject);
	}
	
	/// <summary>
	/// Moves at 15 units per second until the droid sits exactly on perchTarget, which MoveTowards
	/// reaches exactly. It then plays the landing clip at 1.5x and freezes it at normalizedTime
	/// 0.51 to wait for DialogueEnd.
	/// </summary>
	IEnumerator LandOnPost(){
		droidAnim.Play("StalkFall");
		while (droidTrans.position != perchTarget.position){
			droidTrans.position = Vector3.MoveTowards(droidTrans.position, perchTarget.position, Time.deltaTime*15f);
			yield return null;
		}
		droidAnim.Play("LandOnPlayground");
		droidAnim["LandOnPlayground"].speed = 1.5f;
		while (droidAnim["LandOnPlayground"].normalizedTime < 0.51f){
			yield return null;
		}
		droidAnim["LandOnPlayground"].speed = 0f;
	}


	
	void DomDroid_Shift_L(){
		AudioWrapper.PostEvent("DomDroid_ShiftSkin", droidAnim.gameObject);
		StartCoroutine(_DomDroid_Shift_L());
	}
	
	/// <summary>
	/// The texture is swapped at once. Glow and blend rise together from 0 to 1 at 3 per second,
	/// about 0.33 s. Glow then falls back over another 0.33 s while blend ends at 1.
	/// </summary>
	IEnumerator _DomDroid_Shift_L(){
		float p = 0f;
		droidMat.SetTexture("_Skin", labTex);
		while (p != 1f){
			droidMat.SetFloat("_GlowAmount", p);
			droidMat.SetFloat("_BlendAmount", p);
			p = Mathf.MoveTowards(p, 1f, Time.deltaTime*3f);
			yield return null;
		}
		while (p != 0f){
			droidMat.SetFloat("_GlowAmount", p);
			p = Mathf.MoveTowards(p, 0f, Time.deltaTime*3f);
			yield return null;
		}
		droidMat.SetFloat("_GlowAmount", 0f);
		droidMat.SetFloat("_BlendAmount", 1f);
	}
	
	void DomDroid_Shift_D(){
		AudioWrapper.PostEvent("DomDroid_ShiftSkin", droidAnim.gameObject);
		StartCoroutine(_DomDroid_Shift_D());
	}
	
	/// <summary>
	/// Mirrors the L shift without a texture change: glow rises alone, then glow and blend fall
	/// together, ending with blend at 0.
	/// </summary>
	IEnumerator _DomDroid_Shift_D(){
		float p = 0f;
		while (p != 1f){
			droidMat.SetFloat("_GlowAmount", p);
			p = Mathf.MoveTowards(p, 1f, Time.deltaTime*3f);
			yield return null;
		}
		while (p != 0f){
			droidMat.SetFloat("_GlowAmount", p);
			droidMat.SetFloat("_BlendAmount", p);
			p = Mathf.MoveTowards(p, 0f, Time.deltaTime*3f);
			yield return null;
		}
		droidMat.SetFloat("_GlowAmount", 0f);
		droidMat.SetFloat("_BlendAmount", 0f);
	}
	
	/// <summary>
	/// Blend goes to 1 and glow to full for 0.2 s. Twelve 0.05 s steps then alternate glow between
	/// 0.1 and 1 over 0.6 s, ending on 1, before a fade from 1 to 0 at 1 per second, about one
	/// second.
	/// </summary>
	IEnumerator FlashOnLanding(){
		droidMat.SetFloat("_BlendAmount", 1f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.2f);
		droidMat.SetFloat("_GlowAmount", 0.1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 0.1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 0.1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 0.1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 0.1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 0.1f);
		yield return new WaitForSeconds(0.05f);
		droidMat.SetFloat("_GlowAmount", 1f);
		yield return new WaitForSeconds(0.05f);
		float p = 1f;
		while (p != 0f){
			p = Mathf.MoveTowards(p, 0f, Time.deltaTime);
			droidMat.SetFloat("_GlowAmount", p);
			yield return null;
		}
	}
	
}
