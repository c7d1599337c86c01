/*
 * A mushroom enemy that dies when the blaster hits it, regrows about ten seconds later and, once
 * poisonous, puffs at the player when they enter its trigger. The instance flagged as controller
 * becomes the static avatar; aggravating it fades the emission colour of two materials and, two
 * seconds later, sets the static poisonous flag that every mushroom reads. The mushroom by the
 * pipe collapses the rusty bracket after a poisonous death or a puff, and saved entries replay the
 * colour change and the collapse on load.
 */
using UnityEngine;
using System.Collections;

public class EnemyMushroom : SavableObject {
    /// <summary>
    /// Set in Start by the controller instance; SetAllMushroomsToPoisonous depends on it being
    /// assigned first.
    /// </summary>
    public static EnemyMushroom avatar;

    public bool theOneByThePipe;
    public bool pipeCollapsed;

    public Animation anim;
    public GameObject deathParticle;
    public GameObject deathPoisonParticle;
    public Transform baseBone;
    public GameObject attackParticle;

    public bool iAmTheController;
    public Renderer ren;
    public Material mat1, mat2;

    //stops the data point from showing up for a second if we re-grow the mushroom
    public GameObject dataPoint;

    public bool alive = true;
    private bool canAttack = true;

    /// <summary>
    /// Static, so one change reaches every mushroom; Kill picks its particle by it and
    /// TriggerEntered only attacks when it is true.
    /// </summary>
    public static bool poisonous = false;
    public static void SetAllMushroomsToPoisonous()
    {
        avatar.SetToPoisonous();
    }

    private void SetToPoisonous()
    {
        // The Agrivate argument is saved, and SaveManager_Load restores the colour and poison for
        // any argument it receives.
        SaveManager.AddGameObjectToSaveList(gameObject, "Agrivate");
        StartCoroutine(ChangeMatColor());
    }

    public override void SaveManager_Load(string arg)
    {
        Debug.Log("SHould change color bro");

        Color targetColor = new Color(255.0f / 255.0f, 52.0f / 255.0f, 30.0f / 255.0f, 1);

        mat1.SetColor("_EMIColor", targetColor);
        mat2.SetColor("_EMIColor", targetColor);

        poisonous = true;

        // Only Collapse, written by AttackPlayer, also marks the pipe as already collapsed so the
        // bracket does not collapse again.
        if(arg == "Collapse")
        {
            pipeCollapsed = true;
        }
    }

    IEnumerator ChangeMatColor()
    {
        Color firstColor = mat1.GetColor("_EMIColor");
        Color setColor = firstColor;
        Color targetColor = new Color(255.0f / 255.0f, 52.0f / 255.0f, 30.0f / 255.0f, 1);

        float lerpAmount = 0.0f;

        while (lerpAmount < 1.0f)
        {
            // At 1.5 per second the fade takes about 0.67 seconds; the last step can overshoot 1,
            // so the exact target colour is set after the loop.
            lerpAmount += Time.deltaTime * 1.5f;
            setColor = Color.Lerp(firstColor, targetColor, lerpAmount);
            mat1.SetColor("_EMIColor", setColor);
            mat2.SetColor("_EMIColor", setColor);

            yield return null;
        }

        mat1.SetColor("_EMIColor", targetColor);
        mat2.SetColor("_EMIColor", targetColor);

        yield return new WaitForSeconds(2);

        // Poison takes effect only two seconds after the fade, and the interaction component is
        // removed so this mushroom can't be aggravated again.
        poisonous = true;

        if(GetComponent<MushroomInteractive>())
        {
            Destroy(GetComponent<MushroomInteractive>());
        }
    }

    private void Start()
    {
        // Only the controller resets the emission on both materials and claims the avatar slot.
        if (iAmTheController)
        {
            mat1.SetColor("_EMIColor", new Color(131.0f / 255.0f, 141.0f / 255.0f, 135.0f / 255.0f));
            mat2.SetColor("_EMIColor", new Color(131.0f / 255.0f, 141.0f / 255.0f, 135.0f / 255.0f));
            avatar = this;
        }
        alive = true;
    }

    private void BlasterHit()
    {
        StartCoroutine(Kill());
    }

    private void OnDestroy()
    {
        // The flag is static, so the controller clears it when its scene is torn down.
        if (iAmTheController)
        {
            poisonous = false;
        }
    }

    private IEnumerator Kill()
    {
        dataPoint.SetActive(false);

        if (poisonous)
        {
            Instantiate(deathPoisonParticle, baseBone.position, Quaternion.identity);
            AudioWrapper.PostEvent("Mushroom_DiePuff", gameObject);
        }
        else
        {
            Instantiate(deathParticle, baseBone.position, Quaternion.identity);
            AudioWrapper.PostEvent("Mushroom_DieNoPuff", gameObject);
        }
        collider.enabled = false;
        alive = false;
        anim.Play("Die");

        yield return new WaitForSeconds(1);

        // A poisonous death by the pipe collapses the bracket one second in, unless a puff has
        // already done so.
        if (theOneByThePipe && !pipeCollapsed && poisonous)
        {
            pipeCollapsed = true;
            RustyBracket.instance.Collapse();
        }

        // Total downtime is 1 + 9 seconds plus the Grow animation before the collider and data
        // point return.
        yield return new WaitForSeconds(9);

        AudioWrapper.PostEvent("Mushroom_Regrow", gameObject);
        anim.Play("Grow");

        while(anim.IsPlaying("Grow"))
        {
            yield return null;
        }

        collider.enabled = true;
        alive = true;
        dataPoint.SetActive(true);
    }

    private void OnDisable()
    {
        // Disabling stops this object's coroutines, so a mushroom disabled partway through Kill
        // would stay dead; this snaps it to the end of Grow instead.
        if(!alive)
        {
            collider.enabled = true;
            alive = true;
            dataPoint.SetActive(true);
            anim.Play("Grow");
            anim["Grow"].normalizedTime = 1.0f;
        }
    }

    private void TriggerEntered()
    {
        if (canAttack && poisonous && alive)
        {
            // canAttack blocks overlapping attacks until AttackPlayer re-arms it.
            canAttack = false;
            StartCoroutine(AttackPlayer());
        }
    }

    private IEnumerator AttackPlayer()
    {
        AudioWrapper.PostEvent("Mushroom_PuffAnticipation", gameObject);
        anim.Play("Puff");

        // Waits until the puff reaches 60% of its length; if another clip such as Die replaces it
        // first, the attack is abandoned and re-armed.
        while(anim.IsPlaying("Puff") && anim["Puff"].normalizedTime < 0.6f)
        {
            yield return null;
        }

        if (!anim.IsPlaying("Puff"))
        {
            canAttack = true;
            yield break;
        }

        AudioWrapper.PostEvent("Mushroom_Puff", gameObject);
        Instantiate(attackParticle, transform.position, Quaternion.identity);

        yield return new WaitForSeconds(1);

        if (theOneByThePipe && !pipeCollapsed)
        {
            SaveManager.AddGameObjectToSaveList(gameObject, "Collapse");
            pipeCollapsed = true;
            RustyBracket.instance.Collapse();
        }

        // The next attack is possible three seconds after the puff point.
        yield return new WaitForSeconds(2);
        canAttack = true;
    }
}
