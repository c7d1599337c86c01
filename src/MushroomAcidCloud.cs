/*
 * Damages the player every frame while they stand inside the cloud, for damageTime seconds after
 * it appears. It then ends the shield attack, removes its collider and destroys itself two seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class MushroomAcidCloud : MonoBehaviour {

    public float damageTime = 5.0f;
    private bool canDamage = false;

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(damageTime);
        Samus.instance.EndMushroomShieldAttack();
        canDamage = false;
        // Removing the collider stops further enter and exit events during the two-second wait.
        Destroy(collider);
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    private void Update()
    {
        if (canDamage)
        {
            Samus.instance.TakeMushroomDamage(transform.position);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerController")
        {
            Samus.instance.StartMushroomShieldAttack();
            canDamage = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.tag == "PlayerController")
        {
            Samus.instance.EndMushroomShieldAttack();
            canDamage = false;
        }
    }
}
