/*
 * Runs a two-stage breaker box puzzle. Using the box walks the player over and opens it; using the
 * GoldWire item on the open box then closes it, flickers a set of lights and a material, and drops
 * a hanging light with sparks. Shooting that light (GroceryHangingLight) calls ActivateNIS, which
 * hands the scene to SlugCorpseEvent, and EventCallBack later darkens the lights and destroys the
 * box. Progress is saved as Opened, LightsOn or EventOver, and LoadCoroutine rebuilds each end
 * state without the walking or camera moves.
 */
using UnityEngine;
using System.Collections;

public class ElectricalBox : InteractiveObject
{    
    /// <summary>
    /// Set only at the end of the open sequence or on load; AttemptUseWithObject refuses every item
    /// until it is true.
    /// </summary>
    bool open;
    bool powerOn;
    /// <summary>
    /// DataPoint on this object, fetched in Start and again on load; its text is changed at each
    /// stage of the puzzle.
    /// </summary>
    DataPoint dp;
    
    /// <summary>
    /// Is the game object with the open and close animations
    /// </summary>
    public Animation anim;
    
    /// <summary>
    /// Animation that only plays on the hanging light of the grocery store EBox puzzle
    /// </summary>
    public Animation lightAnim;
    
    /// <summary>
    /// The hanging light's trigger collider
    /// </summary>
    public GameObject lightCollider;
    
    /// <summary>
    /// Sparks that only appear when the light is hanging from the celing
    /// </summary>
    public GameObject sparks;
    
    /// <summary>
    /// The light's DP
    /// </summary>
    public DataPoint lightDP;
    /// <summary>
    /// FlickerMat drives its _MOD float; Start and EventCallBack force it back to 0.
    /// </summary>
    public Material lightMat;
    /// <summary>
    /// Indexed 0 to 2 directly in FlickerLights and EventCallBack, so it needs at least three
    /// entries; only lights[0] is tested to end each fade.
    /// </summary>
    public Light[] lights;
    /// <summary>
    /// Added to the player's Animation as fiddleWithTruck only for the wire step and removed again
    /// afterwards.
    /// </summary>
    public AnimationClip fiddleWithTruck;
    public Transform lightCamPoint;
    public Transform camPoint;
    public GameObject celingPanelDP;
    
    /// <summary>
    /// sound event location
    /// </summary>
    public GameObject lightSoundPoint;

    void Start ()
    {
        // Starts the material at 0 so it stays dark until the wire step flickers it up.
        lightMat.SetFloat("_MOD", 0);
        dp = GetComponent<DataPoint>();
    }

    void Used ()
    {
        if(!powerOn)
        {
            if(open)
            {
                OnScreenMessages.ShowText(Strings.itsAlreadyOpen);
            }
            else if(Samus.instance.transform.position.x < transform.position.x)
            {
                // The walk stops at offset -0.1 when the player stands left of the box and at -0.5
                // from the right; ArivedToOpenEBox is passed by name as the method to run on
                // arrival.
                StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.1f, false, this, "ArivedToOpenEBox", null, null, lockOrientationOnArival));
            }
            else
            {
                StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.5f, false, this, "ArivedToOpenEBox", null, null, lockOrientationOnArival));
            }
        }
        else
        {
            OnScreenMessages.ShowText(Strings.thePowersWorking);
        }
    }

    /// <summary>
    /// Turns the player toward the box, opens the lid partway through PickUp, and only marks the
    /// box open and saves once PickUp has finished.
    /// </summary>
    IEnumerator ArivedToOpenEBox ()
    {
        string animName = "TurnCW90";

        // A player facing left turns clockwise and one facing right turns counter-clockwise;
        // either way the yaw is then snapped to 0.
        if(!Samus.facingLeft)
        {
            animName = "TurnCCW90";
        }

        Samus.instance.anim.Play(animName);
        
        while(Samus.instance.anim.IsPlaying(animName))
        {
            yield return null;
        }
        
        Samus.instance.charTransform.eulerAngles = new Vector3(0,0,0);
        Samus.instance.anim.Play("PickUp");
        
        // Starting the lid at half of PickUp lines it up with the reach instead of waiting for the
        // whole clip.
        while(Samus.instance.anim["PickUp"].normalizedTime < 0.5f)
        {
            yield return null;
        }
        
        AudioWrapper.PostEvent("E2_2_BreakerBoxOpen", anim.gameObject);
        anim.Play("Open");
        
        while(Samus.instance.anim.IsPlaying("PickUp"))
        {
            yield return null;
        }
        
        SaveManager.AddGameObjectToSaveList(gameObject, "Opened");
        
        OnScreenMessages.ShowText(Strings.openEBox);
        dp.ChangeText(Strings.lvl2GroceryEBoxOpened);
        open = true;
        Samus.state = Samus.State.Idle;
    }

    /// <summary>
    /// Player attempting to use an item on the EBox
    /// </summary>
    public override void AttemptUseWithObject ()
    {
        // A closed box refuses all items; only GoldWire on an open box, used for the first time,
        // starts the wire sequence.
        if(!open)
        {
            OnScreenMessages.ShowText(Strings.itsClosed);
        }
        else if(Inventory.selectedItem.uid == "GoldWire" && !activated)
        {
            activated = true;

            if(Samus.instance.transform.position.x < transform.position.x)
            {
                StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.1f, doubleSided, this, "ArivedUseGoldCoin", null, null, lockOrientationOnArival));
            }
            else
            {
                StartCoroutine(Samus.instance.WalkToTargetAndCallBack(transform.position, -0.5f, doubleSided, this, "ArivedUseGoldCoin", null, null, lockOrientationOnArival));
            }
        }
        else if(Inventory.selectedItem.uid == "GoldCoin")
        {
            if(!OnScreenMessages.instance.enabled)
            {
                OnScreenMessages.ShowText(Strings.attemptToUseGoldCoinOnEBox);
            }
        }
        else
        {
            OnScreenMessages.ShowText(Strings.thatDoesntWork);
        }
    }

    /// <summary>
    /// Use the gold wire
    /// </summary>
    IEnumerator ArivedUseGoldCoin ()
    {
        // Plays the wire-fitting animation, turns the camera to the light, sets off the flicker
        // and the falling light, and only at the very end removes the item and saves LightsOn.
        string animName = "TurnCW90";
        if(!Samus.facingLeft)
        {
            animName = "TurnCCW90";
        }
        Samus.instance.anim.Play(animName);
        
        while(Samus.instance.anim.IsPlaying(animName))
        {
            yield return null;
        }
        
        Samus.instance.charTransform.eulerAngles = new Vector3(0,0,0);
        // Removed again after the second turn, so the player's Animation keeps the clip only for
        // this sequence.
        Samus.instance.anim.AddClip(fiddleWithTruck, "fiddleWithTruck");
        Samus.instance.anim.Play("fiddleWithTruck");
        AudioWrapper.PostEvent("E2_2_BreakerBoxWire", anim.gameObject);
        
        while(Samus.instance.anim["fiddleWithTruck"].normalizedTime < 0.7f)
        {
            yield return null;
        }
        
        // At 70% of the clip the camera moves to lightCamPoint so the light is in view before it
        // fails.
        Samus.instance.CameraTriggerEntered(lightCamPoint.position, true, true, false);
        // facingLeft has not changed since the first turn, so the same turn clip plays again.
        animName = "TurnCW90";
        
        if(!Samus.facingLeft)
        {
            animName = "TurnCCW90";
        }
        
        Samus.instance.anim.Play(animName);

        while(Samus.instance.anim.IsPlaying(animName))
        {
            yield return null;
        }
        
        anim.Play("Close");
        Samus.instance.anim.RemoveClip("fiddleWithTruck");
        Samus.instance.anim.Play("Idle");
        // Yaw and facingLeft are set together so later facing checks match the pose.
        Samus.instance.charTransform.eulerAngles = new Vector3(0, 90,0);
        Samus.facingLeft = false;
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(FlickerLights());
        StartCoroutine(FlickerMat());
        Destroy(lightDP.gameObject);
        celingPanelDP.SetActive(true);
        lightCollider.SetActive(true);
        // The sound, sparks and Damage animation start one frame after the light collider and
        // ceiling panel DP are enabled.
        yield return null;
        AudioWrapper.PostEvent("E2_2_GroceryCelingBreaks", lightSoundPoint);
        sparks.SetActive(true);
        lightAnim.Play("Damage");
        StartCoroutine(TurnToTheRight());
        // The camera stays on the light for 2 seconds before control returns to the player.
        yield return new WaitForSeconds(2);
        Samus.instance.CameraTriggerExited();
        Samus.state = Samus.State.Idle;
        Samus.instance.transferToNIS = false;
        Inventory.Remove(matchingUID);
        dp.ChangeText(Strings.itsWorkingFine);
        SaveManager.AddGameObjectToSaveList(gameObject, "LightsOn");
    }

    IEnumerator TurnToTheRight()
    {
        Samus.instance.anim.Play("TurnCW90");

        while(Samus.instance.anim.IsPlaying("TurnCW90"))
        {
            yield return null;
        }

        Samus.instance.charTransform.eulerAngles = new Vector3(0,90,0);
        Samus.instance.anim.Play("Idle");
    }

    /// <summary>
    /// Called by GroceryHangingLight when its light is shot. EventOver is saved before the sequence
    /// plays, so a load from then on goes straight to the destroyed state.
    /// </summary>
    public void ActivateNIS ()
    {
        Samus.instance.transferToNIS = true;
        SaveManager.AddGameObjectToSaveList(gameObject, "EventOver");
        StartCoroutine(MainNIS());
    }

    /// <summary>
    /// Removes the ceiling panel DP and moves the camera to camPoint, then after one second passes
    /// this box to SlugCorpseEvent.BeginEndSequence.
    /// </summary>
    public IEnumerator MainNIS ()
    {
        Destroy(celingPanelDP);
        Samus.instance.CameraTriggerEntered(camPoint.position, true, true, false);
        yield return new WaitForSeconds(1);
        SlugCorpseEvent.instance.BeginEndSequence(this);
    }

    /// <summary>
    /// Reverses the sequence's setup: the material and the first three lights go to 0, camera and
    /// player state are restored, and the box object is destroyed.
    /// </summary>
    public void EventCallBack ()
    {
        lightMat.SetFloat("_MOD", 0);
        lights[0].intensity = 0;
        lights[1].intensity = 0;
        lights[2].intensity = 0;
        Samus.instance.CameraTriggerExited();
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
        Destroy(gameObject);
    }

    /// <summary>
    /// Fades all three lights together at 6 per second, so 0 to 0.5 takes about 0.083 s and each
    /// flash lasts about 0.17 s. After two flashes and a 0.5 s pause, the lights rise at 2 per
    /// second and settle at 0.5 after 0.25 s.
    /// </summary>
    IEnumerator FlickerLights ()
    {
        // The exact equality tests end because Mathf.MoveTowards returns the target itself once it
        // is within one step.
        while(lights[0].intensity != 0.5f)
        {
            lights[0].intensity = Mathf.MoveTowards(lights[0].intensity, 0.5f, Time.deltaTime * 6);
            lights[1].intensity = Mathf.MoveTowards(lights[1].intensity, 0.5f, Time.deltaTime * 6);
            lights[2].intensity = Mathf.MoveTowards(lights[2].intensity, 0.5f, Time.deltaTime * 6);
            yield return null;
        }

        while(lights[0].intensity != 0)
        {
            lights[0].intensity = Mathf.MoveTowards(lights[0].intensity, 0, Time.deltaTime * 6);
            lights[1].intensity = Mathf.MoveTowards(lights[1].intensity, 0, Time.deltaTime * 6);
            lights[2].intensity = Mathf.MoveTowards(lights[2].intensity, 0, Time.deltaTime * 6);
            yield return null;
        }

        while(lights[0].intensity != 0.5f)
        {
            lights[0].intensity = Mathf.MoveTowards(lights[0].intensity, 0.5f, Time.deltaTime * 6);
            lights[1].intensity = Mathf.MoveTowards(lights[1].intensity, 0.5f, Time.deltaTime * 6);
            lights[2].intensity = Mathf.MoveTowards(lights[2].intensity, 0.5f, Time.deltaTime * 6);
            yield return null;
        }

        while(lights[0].intensity != 0f)
        {
            lights[0].intensity = Mathf.MoveTowards(lights[0].intensity, 0, Time.deltaTime * 6);
            lights[1].intensity = Mathf.MoveTowards(lights[1].intensity, 0, Time.deltaTime * 6);
            lights[2].intensity = Mathf.MoveTowards(lights[2].intensity, 0, Time.deltaTime * 6);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        while(lights[0].intensity != 0.5f)
        {
            lights[0].intensity = Mathf.MoveTowards(lights[0].intensity, 0.5f, Time.deltaTime * 2);
            lights[1].intensity = Mathf.MoveTowards(lights[1].intensity, 0.5f, Time.deltaTime * 2);
            lights[2].intensity = Mathf.MoveTowards(lights[2].intensity, 0.5f, Time.deltaTime * 2);
            yield return null;
        }
    }

    /// <summary>
    /// Swings _MOD between 0 and 2 at 24 per second, also about 0.083 s per swing, so its flashes
    /// keep pace with FlickerLights; its last rise ends after about 0.083 s while the lights take
    /// 0.25 s.
    /// </summary>
    IEnumerator FlickerMat ()
    {
        float m = 0;

        while(m != 2)
        {
            m = Mathf.MoveTowards(m, 2, Time.deltaTime * 24);
            lightMat.SetFloat("_MOD", m);
            yield return null;
        }

        while(m != 0)
        {
            m = Mathf.MoveTowards(m, 0, Time.deltaTime * 24);
            lightMat.SetFloat("_MOD", m);
            yield return null;
        }

        while(m != 2)
        {
            m = Mathf.MoveTowards(m, 2, Time.deltaTime * 24);
            lightMat.SetFloat("_MOD", m);
            yield return null;
        }

        while(m != 0)
        {
            m = Mathf.MoveTowards(m, 0, Time.deltaTime * 24);
            lightMat.SetFloat("_MOD", m);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        while(m != 2)
        {
            m = Mathf.MoveTowards(m, 2, Time.deltaTime * 24);
            lightMat.SetFloat("_MOD", m);
            yield return null;
        }
    }

    public override IEnumerator Interact ()
    {
        // Yields one frame and does nothing else.
        yield return null;
    }

    public override void SaveManager_Load(string arg)
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        StartCoroutine(LoadCoroutine(arg));
    }

    IEnumerator LoadCoroutine (string arg)
    {
        // Waiting a frame lets Start run and set dp, which the LightsOn branch uses without
        // fetching it again.
        yield return null;
        if(arg == "Opened")
        {
            anim.Play("Open");
            // Setting normalizedTime to 1 jumps Open to its last frame, so the lid shows open
            // without playing.
            anim["Open"].normalizedTime = 1; 
            yield return new WaitForSeconds(0.1f);
            dp = GetComponent<DataPoint>();
            dp.ChangeText(Strings.lvl2GroceryEBoxOpened);
            open = true;
        }
        
        // Replays the light failure state and also sets open, since this stage can only follow an
        // opened box.
        if(arg == "LightsOn")
        {
            StartCoroutine(FlickerLights());
            StartCoroutine(FlickerMat());
            Destroy(lightDP.gameObject);
            celingPanelDP.SetActive(true);
            sparks.SetActive(true);
            lightCollider.SetActive(true);
            lightAnim.Play("Damage");
            dp.ChangeText(Strings.itsWorkingFine);
            open = true;
        }
        else if(arg == "EventOver")
        {
            // EventOver removes the light DP and the box itself.
            Destroy(lightDP.gameObject);
            Destroy(gameObject);
        }
    }
}
