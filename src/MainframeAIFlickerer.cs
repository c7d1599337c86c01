/*
 * Drives a glitch overlay by writing shader parameters on an assigned material, with a static
 * reference to the latest instance for other code. Update copies a FlickerGeneric's output into
 * the material's intensities each frame. StartEndFlicker retunes that flicker and starts a looping
 * texture swap. Die ends both and leaves the material wiped and zeroed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainframeAIFlickerer : MonoBehaviour
{
    public static MainframeAIFlickerer instance;
    public Material mat;
    public Texture2D mainTexGlitched;
    public Texture2D mainTexWiped;

    public FlickerGeneric flicker;

    bool dead;
    private bool totallyFuckinDead;

    /// <summary>
    /// Zeroes the effects and shows the glitched texture, then hides the object, so Update and
    /// coroutines stay idle until Enable.
    /// </summary>
    private void Awake()
    {
        instance = this;
        mat.SetFloat("_Intensity", 0);
        mat.SetTexture("_MainTex", mainTexGlitched);
        mat.SetFloat("_VertIntensity", 0);
        mat.SetFloat("_ColorIntensity", 0);
        this.gameObject.SetActive(false);
    }


    void Update()
    {
        // Die destroys the flicker component, so this guard keeps Update from reading output from
        // a destroyed object.
        if (!totallyFuckinDead)
        {
            mat.SetFloat("_Intensity", flicker.output);
            // Colour runs at half strength: an output of 0.6 gives 0.3.
            mat.SetFloat("_ColorIntensity", flicker.output * 0.5f);
        }
    }

    public void Enable()
    {
        this.gameObject.SetActive(true);
    }

    public void Disable()
    {
    }

    /// <summary>
    /// The object must be enabled first, as Unity will not start a coroutine on an inactive object.
    /// </summary>
    public void StartEndFlicker()
    {
        flicker.max = 0.8f;
        flicker.min = 0.1f;
        flicker.flickerSpeedMax = 25;
        flicker.flickerSpeedMin = 15;
        flicker.flickersMin = 3;
        flicker.flickersMax = 8;
        flicker.pauseMin = 0f;
        flicker.pauseMax = 0.3f;
        StartCoroutine(GlitchLoop());
    }

    /// <summary>
    /// One pass lasts 0.8+0.3+1.4+0.4+0.2+1.8 = 4.9 seconds; the flag is rechecked after every wait
    /// so a swap never undoes a Die made mid-wait.
    /// </summary>
    IEnumerator GlitchLoop()
    {
        while (!totallyFuckinDead)
        {
            yield return new WaitForSeconds(0.8f);

            if (totallyFuckinDead)
            {
                break;
            }

            mat.SetTexture("_MainTex", mainTexWiped);

            yield return new WaitForSeconds(0.3f);

            if (totallyFuckinDead)
            {
                break;
            }

            mat.SetTexture("_MainTex", mainTexGlitched);

            yield return new WaitForSeconds(1.4f);

            if (totallyFuckinDead)
            {
                break;
            }

            mat.SetTexture("_MainTex", mainTexWiped);

            yield return new WaitForSeconds(0.4f);

            if (totallyFuckinDead)
            {
                break;
            }

            mat.SetTexture("_MainTex", mainTexGlitched);

            yield return new WaitForSeconds(0.2f);

            if (totallyFuckinDead)
            {
                break;
            }

            mat.SetTexture("_MainTex", mainTexWiped);

            yield return new WaitForSeconds(1.8f);

            if (totallyFuckinDead)
            {
                break;
            }

            mat.SetTexture("_MainTex", mainTexGlitched);
        }

        // Unity's null check reports a component already destroyed by Die as false.
        if (flicker)
        {
            Destroy(flicker);
        }

        mat.SetTexture("_MainTex", mainTexWiped);
        mat.SetFloat("_Intensity", 0);
        mat.SetFloat("_VertIntensity", 0);
        mat.SetFloat("_ColorIntensity", 0);
    }

    public void Die()
    {
        totallyFuckinDead = true;

        if (flicker)
        {
            Destroy(flicker);
        }
        mat.SetTexture("_MainTex", mainTexWiped);
        mat.SetFloat("_Intensity", 0);
        mat.SetFloat("_VertIntensity", 0);
        mat.SetFloat("_ColorIntensity", 0);
    }
}
