/*
 * Cuts the computer wires: Samus turns to face them, plays a cut clip added at runtime, and the
 * wire animation and sounds play. The cut sets DomesticMantinenceComputer.canSetDate, flickers the
 * computer screen's _Modulator between 1 and 2, and Samus then turns back to Idle. On load,
 * SaveManager_Load reactivates the object, sets the flag and marks it for Start.
 */
using UnityEngine;
using System.Collections;

public class VentComputerWires : InteractiveObject
{
    public Animation anim;
    public WireSpoolInteractiveObject partnerObj;
    public Renderer compScreen;
    public AnimationClip cutAnim;

    bool shouldAnimateOnLoad;

    void Start()
    {
        // shouldAnimateOnLoad is set only by SaveManager_Load.
        if(shouldAnimateOnLoad)
        {
            Destroy(gameObject);
            anim.Play();
        }
    }

    public override IEnumerator Interact()
    {
        // Turns toward the wires, clockwise when facing left and counterclockwise otherwise, and
        // then snaps to yaw 0.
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

        Samus.instance.charTransform.eulerAngles = new Vector3(0, 0, 0);

        SaveManager.AddGameObjectToSaveList(gameObject);

        // The clip is registered on Samus's Animation under the name cutAnim so it can be played
        // and queried by that name.
        Samus.instance.anim.AddClip(cutAnim, "cutAnim");

        AudioWrapper.PostEvent("E2_3_CutWirePlayAnim", Samus.instance.gameObject);

        Samus.instance.anim.Play("cutAnim");

        // The wires react once the cut clip is 80% through.
        while(Samus.instance.anim["cutAnim"].normalizedTime < 0.8f)
        {
            yield return null;
        }

        GetComponent<DataPoint>().enabled = false;

        // The item named by matchingUID is consumed only when no partner spool is assigned.
        if(!partnerObj)
        {
            Inventory.Remove(matchingUID);
        }

        anim.Play();

        AudioWrapper.PostEvent("E2_3_CutWireCut", Samus.instance.gameObject);

        DomesticMantinenceComputer.canSetDate = true;

        yield return new WaitForSeconds(1f);

        // Renderer.material returns this renderer's own material instance, so the flicker does not
        // change other objects that share the material.
        Material mat = compScreen.material;
        // Five 1-to-2 pulses with nine 0.05-second waits, 0.45 seconds in all, ending at 2.
        mat.SetFloat("_Modulator", 1);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 2);

        yield return new WaitForSeconds(0.05f);

        mat.SetFloat("_Modulator", 1);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 2);

        yield return new WaitForSeconds(0.05f);

        mat.SetFloat("_Modulator", 1);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 2);

        yield return new WaitForSeconds(0.05f);

        mat.SetFloat("_Modulator", 1);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 2);

        yield return new WaitForSeconds(0.05f);

        mat.SetFloat("_Modulator", 1);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 2);

        // The return turn goes the opposite way to the first one, and the yaw set afterwards
        // restores the side Samus faced before.
        animName = "TurnCCW90";
        if (!Samus.facingLeft)
        {
            animName = "TurnCW90";
        }

        Samus.instance.anim.Play(animName);

        while (Samus.instance.anim.IsPlaying(animName))
        {
            yield return null;
        }

        if(Samus.facingLeft)
        {
            Samus.instance.charTransform.eulerAngles = new Vector3(0, -90, 0);
        }
        else
        {
            Samus.instance.charTransform.eulerAngles = new Vector3(0, 90, 0);
        }
        
        Samus.instance.anim.Play("Idle");
    }

    public override void SaveManager_Load()
    {
        gameObject.SetActive(true);
        shouldAnimateOnLoad = true;
        DomesticMantinenceComputer.canSetDate = true;
    }
}
