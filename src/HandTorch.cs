/*
 * Keeps a torch in the hand that lights while fire is held and Samus has energy, draining that
 * energy.
 */
using UnityEngine;

public class HandTorch : MonoBehaviour 
{
    public Light myLight;

    public Transform hand;

    void Start()
    {
        // Parented first so the local angles and offset below are taken relative to the hand.
        transform.parent = hand;

        transform.localEulerAngles = new Vector3(90, 0, 180);
        transform.localPosition = new Vector3(0, 0, -0.05f);
    }

    void Update()
    {
        if(Inputs.IsHoldingFire() && Samus.instance.energy > 0)
        {
            Samus.instance.energy = Mathf.MoveTowards(Samus.instance.energy, 0, Time.deltaTime / 10f);
            myLight.intensity = 3f;
        }
        else
        {
            myLight.intensity = 0;
        }

        // Range follows energy: energy 1 gives 5, energy 0 gives 2. Energy drains by 0.1 per
        // second while the torch is lit.
        myLight.range = 3 * Samus.instance.energy + 2;
    }
}
