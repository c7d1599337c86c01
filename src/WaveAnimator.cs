/*
 * Plays a water wave and splash around the player. StartSplashing enables the component, and each
 * LateUpdate mirrors it to the player's facing, follows the player's x position, and sets splash
 * rate and wave animation from running speed. After StopSplashing, the wave fades and the
 * component disables itself.
 */
using UnityEngine;

public class WaveAnimator : MonoBehaviour {

    public ParticleSystem splash;

    private Vector3 scale = new Vector3(1f, 1f, 1f);
    private Vector3 leftScale = new Vector3(-1f, 1f, 1f);
    private bool shouldSplash = false;
    public float emiRate = 40f;

    public void StartSplashing()
    {
        shouldSplash = true;
        Enable();
    }

    public void StopSplashing()
    {
        shouldSplash = false;
    }

    private void Enable()
    {
        enabled = true;
        animation["moveRight"].speed = 0.2f;
        animation.Play("idle");
        animation["moveRight"].enabled = true;
    }

    private void LateUpdate()
    {
        if (Samus.facingLeft || Samus.instance.currentSpeed < 0f)
        {
            transform.localScale = leftScale;
        }
        else
        {
            transform.localScale = scale;
        }

        if (shouldSplash)
        {
            if (Mathf.Abs(Samus.instance.currentSpeed) > 0.3f)
            {
                splash.emissionRate = emiRate;
            }
            else
            {
                splash.emissionRate = 0f;
            }
            // Both values scale with speed as a fraction of max run speed: at 3 of 6, the weight
            // is 0.5 and playback speed 1.25. Lerp clamps the fraction, so going faster than max
            // counts as 1.
            animation["moveRight"].weight = Mathf.Lerp(0f, 1f, Mathf.Abs(Samus.instance.currentSpeed) / Samus.instance.maxRunSpeed);
            animation["moveRight"].speed = Mathf.Lerp(0f, 2.5f, Mathf.Abs(Samus.instance.currentSpeed) / Samus.instance.maxRunSpeed);

            transform.position = new Vector3(Samus.instance.myTransform.position.x + 0.25f, transform.position.y, transform.position.z);
        }
        else
        {
            // Fades at one unit of weight per second, so a full wave takes a second to vanish
            // before the component turns off.
            animation["moveRight"].weight = Mathf.MoveTowards(animation["moveRight"].weight, 0f, Time.deltaTime * 1f);
            splash.emissionRate = 0f;
            if (animation["moveRight"].weight == 0f)
                enabled = false;
        }
    }
}
