/*
 * Holds inspector references for a level: seven scene transforms plus pickups, scripted components
 * and plain game objects. The class declares no methods, so nothing in it reads or changes these
 * fields.
 */
using UnityEngine;

public class Level2Skipper : MonoBehaviour {


	public Transform domPoint;
	public Transform domHandPoint;
	public Transform civPoint;
	public Transform labPoint;
	public Transform passagePoint;
	public Transform ambushPoint;
	public Transform bossPoint;
	public PickupObject hand;
	public RottenHead head;
	public GameObject slugStuff;
	public PickupObject wireCutters;
	public PickupObject tireIron;
	public CivicPowerUp civPower;
	public PickupObject superConductor;
	public GameObject labBlockerObjects;
	public GameObject elevatorButtonOff;
	public GameObject elevatorButtonOn;
	public PickupObject knife;
	public CoffeeMachine coffee;
	public SlugQueen queen;
	public Elevator_FishNIS fishEl;

}
