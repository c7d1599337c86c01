/*
 * Aggravates the mushrooms: the player plays a crouch or high pick-up pose, the matching inventory
 * item is removed, and every mushroom turns poisonous through the controller. The player then jogs
 * three units away and a warning message is shown.
 */
using UnityEngine;
using System.Collections;

public class MushroomInteractive : InteractiveObject {
    public bool theOneInThePipe;

    public override IEnumerator Interact()
    {
        AudioWrapper.PostEvent("Mushroom_Agrivate", EnemyMushroom.avatar.gameObject);

        if (!theOneInThePipe)
        {
            Samus.instance.anim.CrossFade("CrouchIdle");
            yield return new WaitForSeconds(2);
        }
        else
        {
            Samus.instance.anim.CrossFade("PickUpHigh");
            yield return new WaitForSeconds(1.2f);
        }
        Inventory.Remove(matchingUID);
        EnemyMushroom.SetAllMushroomsToPoisonous();

        // Facing right, the target is 3 units toward negative x; facing left, it is 3 units toward
        // positive x, so the player moves opposite their facing. The callback is named by string,
        // so renaming ArivedAtEscapePoint breaks it.
        if (!Samus.facingLeft)
        {
            StartCoroutine(Samus.instance.JogToTargetAndCallBack(new Vector3(transform.position.x - 3, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAtEscapePoint", null, null, true));
        }
        else
        {
            StartCoroutine(Samus.instance.JogToTargetAndCallBack(new Vector3(transform.position.x + 3, transform.position.y, transform.position.z), 0.01f, true, this, "ArivedAtEscapePoint", null, null, true));
        }

        OnScreenMessages.ShowText(Strings.TheyllBeDangerous);
    }

    private void ArivedAtEscapePoint()
    {
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
    }
}
