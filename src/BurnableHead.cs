/*
 * A head the player can tint with reactant items: the first reactant tints it purple or yellow and
 * makes it glow, and the other reactant then makes it explode. AttemptUseWithObject checks the
 * selected item against the state and sends the player walking over. The arrival coroutine then
 * runs either TurnHeadToColor or Explode. Both finish the use animation and return the player to
 * Idle, and Explode also sets cooked, turns the DataPoint into an observation and removes this
 * component.
 */
using UnityEngine;
using System.Collections;

public class BurnableHead : InteractiveObject {
	
	/// <summary>
	/// Static, so every head shares it and it keeps its value after this component is destroyed;
	/// nothing here sets it back to false.
	/// </summary>
	public static bool cooked = false;
	public enum State
	{
		Normal,
		Purple,
		Yellow
	}
	
	public State state;
	public Renderer headRen;
	private Material headMat;
	
	public GameObject reactionFlash;
	public string matchingUIDYellow = "ReactantYellow";
	Color yellow = new Color(0.85f, 0.85f, 0.3f);
	Color purple = new Color(0.545f, 0.313f, 0.933f);

	private DataPoint dp;

	private void Start () 
	{
		dp = GetComponent<DataPoint>();
		
		// Reading .material gives this renderer its own material instance, so the tint and
		// emission changes below affect only this head.
		headMat = headRen.material;
		headMat.SetColor("_Tint", Color.white);
		headMat.SetFloat("_EmiMod", 0f);
		
		if (Time.timeSinceLevelLoad < 5)
			Debug.LogWarning("Head on table is activated on start!");
	}
	
	/// <summary>
	/// The purple reactant starts the walk on a Normal or Yellow head, and the yellow one on a
	/// Normal or Purple head; using the colour the head already has shows the already-done message.
	/// The arrival method is passed by name as a string, so that string must keep matching the
	/// method name.
	/// </summary>
	public override void AttemptUseWithObject () 
	{
		if (Inventory.selectedItem.uid == matchingUID) // ReactantPurple
		{
			if (state == State.Normal || state == State.Yellow)
				StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, minDistance, doubleSided, this, "PlayerArivedToUsePurple", null, null, lockOrientationOnArival));
			else
				OnScreenMessages.ShowText(Strings.IveAlreadyDoneThat);
		}
		else if (Inventory.selectedItem.uid == matchingUIDYellow) // ReactantYellow
		{
			if (state == State.Normal || state == State.Purple)
				StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, minDistance, doubleSided, this, "PlayerArivedToUseYellow", null, null, lockOrientationOnArival));
			else
				OnScreenMessages.ShowText(Strings.IveAlreadyDoneThat);
		}
		else if (gameObject.GetComponent<UselessItemText>()) 
		{
			UselessItemText useless = gameObject.GetComponent<UselessItemText>();
			if(!useless.AtteptToDisplayFailureString())
				OnScreenMessages.ShowText(Strings.thatDoesntWork);			
		}		
		else 
			OnScreenMessages.ShowText(Strings.thatDoesntWork);
	}
	
	IEnumerator PlayerArivedToUsePurple () 
	{
		yield return StartCoroutine(TurnAndPlayUseAnimPart1());
		// A Normal head takes this colour; a head already holding the other reactant explodes
		// instead.
		if (state == State.Normal)
			StartCoroutine(TurnHeadToColor(State.Purple));
		else if (state == State.Yellow)
			StartCoroutine(Explode());
	}
	
	IEnumerator PlayerArivedToUseYellow () 
	{
		yield return StartCoroutine(TurnAndPlayUseAnimPart1());
		if (state == State.Normal)
			StartCoroutine(TurnHeadToColor(State.Yellow));
		else if (state == State.Purple)
			StartCoroutine(Explode());
	}
	
	public GameObject headSmoke;
	private Color lerpColor;

	IEnumerator Explode () 
	{
		reactionFlash.SetActive(true);
		
		yield return new WaitForSeconds(0.01f); // have to wait for flash transform to catch up with head 
		
		FadeInOut.instance.FadeToWhite(0.3f);
		headSmoke.SetActive(true);
		
		yield return new WaitForSeconds(2f);
		headMat.SetColor("_Tint", Color.black);
		headMat.SetFloat("_EmiMod", 0f);
		FadeInOut.instance.FadeFromWhite(3f);
		
		yield return StartCoroutine(TurnAndPlayUseAnimPart2());
		Samus.instance.transferToNIS = false;
		Samus.state = Samus.State.Idle;
		
		// Destroy(this) removes only this component, so the GameObject and its DataPoint stay, now
		// showing the burned-head text.
		cooked = true;
		dp.type = DataPoint.Type.Observe;
		dp.text = Strings.lvl2KitchenBurnedHead;
		Destroy(this);
	}
	
	IEnumerator TurnHeadToColor (State s)
	{
		float lTime = 0f;
		// Turned to purple
		if (s == State.Purple)
		{
			if (state == State.Normal)
			{
				headMat.SetColor("_Tint", purple);
				// Mathf.MoveTowards returns exactly 1 once it is within one step, so the exact !=
				// test ends. At one unit per second the glow ramps from 0 to 1 in about a second,
				// for example 50 frames of 0.02 s.
				while (lTime != 1f)
				{
					lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
					headMat.SetFloat("_EmiMod", lTime);
					yield return null;
				}
			}
			else
			{
				while (lTime != 1f)
				{
					lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
					lerpColor = Color.Lerp(yellow, purple, lTime);
					headMat.SetColor("_Tint", lerpColor);
					yield return null;
				}
			}
				
			state = State.Purple;
		}
		// Or yellow
		else
		{
			if (state == State.Normal)
			{
				headMat.SetColor("_Tint", yellow);
				while (lTime != 1f)
				{
					lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
					headMat.SetFloat("_EmiMod", lTime);
					yield return null;
				}
			}
			else
			{
				while (lTime != 1f)
				{
					lTime = Mathf.MoveTowards(lTime, 1f, Time.deltaTime);
					lerpColor = Color.Lerp(purple, yellow, lTime);
					headMat.SetColor("_Tint", lerpColor);
					yield return null;
				}
			}

			state = State.Yellow;
		}
		
		yield return StartCoroutine(TurnAndPlayUseAnimPart2());
		Samus.state = Samus.State.Idle;
		Samus.instance.transferToNIS = false;
	}

	private void Used () 
	{
		OnScreenMessages.ShowText(Strings.lvl2HeadPickupRefusal);
	}

	private void WiFi () 
	{
		OnScreenMessages.ShowText(Strings.iCantInterface);
	}

	private void Talk () 
	{
		OnScreenMessages.ShowText(Strings.iCant);
	}
	
	public override IEnumerator Interact () 
	{
		yield return null;
		Debug.LogError("This should never happen");
	}
}
