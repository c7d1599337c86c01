/*
 * Animates a full-screen glitch post effect: coroutines move intensity, vertIntensity and
 * colorIntensity over time, and OnRenderImage sends them to the glitch material each frame. Each
 * public Play method sets breaking, which picks noise or break overlays, then starts a coroutine
 * that enables the component and ramps the values. Every coroutine except the shield break ends by
 * disabling the component again. Awake registers the component marked isInstance as the static
 * instance and disables it, so it renders only while an event runs. Starting an event does not
 * stop one already running, so both then write the same fields.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
[AddComponentMenu ("Image Effects/Glitch Effect")]
public class GlitchScreenEffect : PostEffectsBase
{
    /// <summary>
    /// Set in Awake, only by a component whose isInstance is true; that component starts disabled.
    /// </summary>
    public static GlitchScreenEffect instance;
    public bool isInstance = true;
    public Shader glitchShader;
    private Material glitchMaterial;
    public Texture2D noiseTex;
    public Texture2D noiseTexVert;
    public Texture2D noseColor;
    public Texture2D breakTex;
    public Texture2D breakColor;
    /// <summary>
    /// Picks the overlays in OnRenderImage: noise textures when false, break textures when true.
    /// The shield methods set it and every other Play method clears it.
    /// </summary>
    private bool breaking = false;
    /// <summary>
    /// Raw strengths animated by the coroutines; OnRenderImage scales the first two by -0.1 and 0.1
    /// before use and passes colorIntensity as is.
    /// </summary>
    public float intensity = 1f;
    public float vertIntensity = 1f;
    public float colorIntensity = 1f;
    private float modItensity;
    private float modVertItensity;
    /// <summary>
    /// Keeps EvaluatorGlitch looping at its peak; it starts true and only EndEvaluatorGlitch
    /// changes it.
    /// </summary>
    private bool inEval = true;

    public void PlayGlitchEvent()
    {
        breaking = false;
        StartCoroutine(GlitchEvent());
    }

    public void PlaySmallGlitchEvent()
    {
        breaking = false;
        StartCoroutine(SmallGlitchEvent());
    }

    public void PlayEvaluatorGlitch()
    {
        breaking = false;
        StartCoroutine(EvaluatorGlitch());
    }

    /// <summary>
    /// Only clears the flag. The running EvaluatorGlitch notices after completing its current climb
    /// to 4, then disables the component.
    /// </summary>
    public void EndEvaluatorGlitch()
    {
        breaking = false;
        inEval = false;
    }

    public void PlayShieldBreak()
    {
        breaking = true;
        StartCoroutine(PlayShieldBreakCoroutine());
    }

    public void ReApplyShields()
    {
        breaking = true;
        StartCoroutine(ReApplyShieldsCoroutine());
    }


    /// <summary>
    /// Plays a fixed pattern of fast spikes up to 2 and down to lower floors, with short waits
    /// between them. It ends in a 0.1 s burst with both intensities at 2, then zeroes them and
    /// disables the component; colorIntensity is left untouched.
    /// </summary>
    IEnumerator GlitchEvent()
    {
        this.enabled = true;

        //play the audio        
        AudioWrapper.PostEvent("Player_GlitchScreenEffect", this.gameObject);
        // The Wwise event is always posted; the component's own AudioSource also plays, but only
        // when Wwise is not in use.
        if (AudioWrapper.notUsingWwise)
        {
            audio.Play();
        }

        //do more intense
        while(intensity != 2)
        {
            // At 70 per second and 60 fps each step moves about 1.17, so going from 0.5 to 2 lands
            // in two frames and each swing reads as a flicker rather than a fade. MoveTowards
            // clamps at the target, so the exact inequality test ends the loop.
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != .5f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.5f, Time.deltaTime * 70);
            yield return 0;
        }

        //wait a sec
        yield return new WaitForSeconds(0.1f);

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //wait a while
        yield return new WaitForSeconds(0.3f);

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //oh crap get crazy
        intensity = 2;
        vertIntensity = 2;
        yield return new WaitForSeconds(0.1f);

        //chill down
        intensity = 0;
        vertIntensity = 0;
        
        
        // OnDisable destroys the material here; CheckResources recreates it on the next enable.
        this.enabled = false;
    }

    /// <summary>
    /// Shorter pattern: up to 2, down to 0.5, up to 2, then zero and off.
    /// </summary>
    IEnumerator SmallGlitchEvent()
    {
        this.enabled = true;

        //do more intense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != .5f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.5f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more intense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //chill down
        intensity = 0;
        vertIntensity = 0;
        
        this.enabled = false;
    }

    /// <summary>
    /// Opens with the same spikes as GlitchEvent, then holds a stronger oscillation until
    /// EndEvaluatorGlitch is called.
    /// </summary>
    IEnumerator EvaluatorGlitch()
    {
        this.enabled = true;

        //do more intense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != .5f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.5f, Time.deltaTime * 70);
            yield return 0;
        }

        //wait a sec
        yield return new WaitForSeconds(.1f);

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //wait a while
        yield return new WaitForSeconds(.3f);

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }

        //do more itense
        while (intensity != 2)
        {
            intensity = Mathf.MoveTowards(intensity, 2f, Time.deltaTime * 70);
            yield return 0;
        }

        //do less itense
        while (intensity != 0.25f)
        {
            intensity = Mathf.MoveTowards(intensity, 0.25f, Time.deltaTime * 70);
            yield return 0;
        }        
        
        while (inEval)
        {
            // Intensity climbs to 3, then 4, and on later passes falls back to 3 and rises again,
            // while vertIntensity heads for 6 and 7 at the same rate. Each inner loop ends on
            // intensity alone, so vertIntensity may not reach its target first.
            while (intensity != 3)
            {
                intensity = Mathf.MoveTowards(intensity, 3f, Time.deltaTime * 80);
                vertIntensity = Mathf.MoveTowards(vertIntensity, 6f, Time.deltaTime * 80);
                yield return 0;
            }

            while (intensity != 4)
            {
                intensity = Mathf.MoveTowards(intensity, 4f, Time.deltaTime * 80);
                vertIntensity = Mathf.MoveTowards(vertIntensity, 7f, Time.deltaTime * 80);
                yield return 0;
            }
        }        

        this.enabled = false;
    }

    /// <summary>
    /// Applies the break look in one step and leaves the component enabled; ReApplyShields is what
    /// turns it back off.
    /// </summary>
    IEnumerator PlayShieldBreakCoroutine()
    {
        this.enabled = true;

        //do more intense       
        intensity = 1.5f;
        vertIntensity = 1.5f;
        colorIntensity = 0.02f;
        yield return 0;
    }

    /// <summary>
    /// Fades both intensities to 0 at 4 per second, so the 1.5 set by a shield break takes 0.375 s,
    /// then disables the component. colorIntensity keeps its current value.
    /// </summary>
    IEnumerator ReApplyShieldsCoroutine()
    {
        while (intensity != 0)
        {
            intensity = Mathf.MoveTowards(intensity, 0, Time.deltaTime * 4);
            vertIntensity = Mathf.MoveTowards(vertIntensity, 0, Time.deltaTime * 4);
            yield return 0;
        }

        //chill down
        intensity = 0;
        vertIntensity = 0;

        this.enabled = false;
    }

    /// <summary>
    /// At 0.001 per second, the 0.02 set by a shield break takes twenty seconds to reach 0.
    /// </summary>
    IEnumerator ResetColor()
    {
        while (colorIntensity != 0)
        {
            colorIntensity = Mathf.MoveTowards(colorIntensity, 0, Time.deltaTime * 0.001f);
            yield return 0;
        }
    }

    void Awake()
    {
        // Components not marked isInstance do not register and keep whatever enabled state they
        // already have.
        if (isInstance)
        {
            instance = this;
            this.enabled = false;
        }
    }

    void OnDisable() {
        if ( glitchMaterial ) {
            DestroyImmediate( glitchMaterial );
        }
    }

    /// <summary>
    /// Runs every frame from OnRenderImage and passes the current material back in, so a material
    /// destroyed in OnDisable is rebuilt here.
    /// </summary>
    public override bool CheckResources ()
    {
        CheckSupport (false);
        glitchMaterial = CheckShaderAndCreateMaterial(glitchShader, glitchMaterial);

        if (!isSupported)
            ReportAutoDisable ();
        return isSupported;
    }

    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        if (CheckResources()==false)
        {
            Graphics.Blit (source, destination);
            return;
        }

        // Example: intensity 2 becomes -0.2 and vertIntensity 2 becomes 0.2.
        modItensity = intensity * -0.1f;
        glitchMaterial.SetFloat ("_Intensity", modItensity);

        modVertItensity = vertIntensity * 0.1f;
        glitchMaterial.SetFloat("_VertIntensity", modVertItensity);

        glitchMaterial.SetFloat("_ColorIntensity", colorIntensity);
        
        // During a shield break both distortion slots use breakTex and the colour slot uses
        // breakColor.
        if (!breaking)
        {
            glitchMaterial.SetTexture("_Overlay", noiseTex);
            glitchMaterial.SetTexture("_Overlay2", noiseTexVert);
            glitchMaterial.SetTexture("_Overlay3", noseColor);
        }
        else
        {
            glitchMaterial.SetTexture("_Overlay", breakTex);
            glitchMaterial.SetTexture("_Overlay2", breakTex);
            glitchMaterial.SetTexture("_Overlay3", breakColor);
        }
        Graphics.Blit(source, destination, glitchMaterial);     
    }
}
