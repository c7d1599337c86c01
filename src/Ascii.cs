/*
 * Drives a full-screen ASCII post effect that wipes the view into and out of a low-resolution
 * cyberspace render. Enable records where the player stands and which way they face, and swaps the
 * laser and droid visuals. It then starts TransitionToAscii and, on first use, builds RenTex for
 * waterCam. Each frame OnRenderImage sends the shared transition value and wipe direction to the
 * material. Leaving goes through JackOut (from the key or a script) or RemoveAsciiWithoutJackout;
 * both run TransitionFromAscii, which ends by disabling the component, so OnDisable destroys the
 * material and CheckResources rebuilds it on the next enable.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Image Effects/Ascii Screen Effect")]
public class Ascii : PostEffectsBase
{
    /// <summary>
    /// Set true only when the wipe into ASCII completes and false only when the wipe out completes,
    /// so it stays false during the wipe in and true during the wipe out.
    /// </summary>
    public static bool inCyberSpace = false;
    public static Ascii instance;
    public RenderTexture RenTex;
    public Camera waterCam;

    public Shader asciiShader;
    private int actualWidth, actualHeight;
    private Material asciiMaterial;
    public Texture2D asciiTex;
    /// <summary>
    /// Character cell size in screen pixels; RenTex is the screen divided by these, so each of its
    /// texels becomes one glyph.
    /// </summary>
    private int fontWidth = 6;
    private int fontHeight = 12;
    /// <summary>
    /// Wipe progress from 0 to 1, reset to 0 at the start of each transition and read by
    /// OnRenderImage every frame.
    /// </summary>
    public float transition = 0.0f;
    /// <summary>
    /// Selects the direction sent as _WipeToAscii: false while entering, true while leaving.
    /// </summary>
    public bool wipeFromAscii;
    private bool wipeFromAsciiSetting = false;
    private bool init = false;

    //Laser Sight
    public LineRenderer laserSight;
    public Texture2D redLaser;
    public Texture2D blueLaser;
    public Material laserSignMat;

    //Cyberspace Skybox
    public GameObject gameplayObjects;
    public GameObject artObjects;
    public GameObject cyberSpaceObjects;

    public Material droidMat;
    private Color droidBaseColor = new Color(0.01176f, 0.023529f, 0.031372f);
    private Color droidHighlightColor = new Color(1, 0, 0);

    private float transitionSpeed = 1;
    /// <summary>
    /// Captured in Enable; JackOut puts the player back at this position and facing so play resumes
    /// where the hack began.
    /// </summary>
    private Vector3 recordedSamusPositionOnHack;
    private bool recordedFacing;

    private HackableObject callBackScript;
    /// <summary>
    /// Stops a second JackOut from starting while one runs; RemoveAsciiWithoutJackout neither reads
    /// nor changes it.
    /// </summary>
    private bool jackingOut = false;

    public void Enable(HackableObject cb, GameObject obj)
    {
        Enable(cb, obj, 1);
    }

    /// <summary>
    /// speed scales only the wipe in: at 1 the transition advances 0.5 per second and takes two
    /// seconds, at 2 it takes one.
    /// </summary>
    public void Enable(HackableObject cb, GameObject obj, float speed)
    {
        // A null cb or obj keeps whatever an earlier call stored.
        if (cb != null)
        {
            callBackScript = cb;
        }
        if (obj != null)
        {
            cyberSpaceObjects = obj;
            cyberSpaceObjects.SetActive(true);
        }
        if (waterCam)
        {
            waterCam.gameObject.SetActive(true);
        }
        enabled = true;
        jackingOut = false;
        transitionSpeed = speed;

        //Laser site
        if (laserSight)
        {
            laserSight.SetWidth(0.12f,0.12f);
        }
        laserSignMat.mainTexture = blueLaser;

        if (droidMat)
        {
            droidMat.SetColor("_EMI", droidHighlightColor);
        }

        recordedSamusPositionOnHack = Samus.instance.myTransform.position;
        recordedFacing = Samus.facingLeft;

        //Wipe to Ascii
        StartCoroutine(TransitionToAscii());

        // RenTex is built once, sized from the screen at the first call: 1920x1080 gives 320x90
        // cells. actualWidth and actualHeight divide back to get the real cell size after integer
        // rounding, e.g. 1366/6 = 227 texels and 1366/227 = 6 pixels.
        if (!init)
        {
            RenTex = new RenderTexture(Screen.width / fontWidth, Screen.height / fontHeight, 8);
            RenTex.filterMode = FilterMode.Point;
            RenTex.format = RenderTextureFormat.ARGB32;
            if (waterCam)
            {
                waterCam.targetTexture = RenTex;
            }

            actualWidth = Screen.width / RenTex.width;
            actualHeight = Screen.height / RenTex.height;
            init = true;
        }
    }

    IEnumerator TransitionToAscii()
    {
        transition = 0.0f;
        wipeFromAscii = false;
        if (gameplayObjects)
        {
            gameplayObjects.SetActive(false);
        }
        // MoveTowards clamps at its target, so transition lands exactly on 1 and the inequality
        // test ends the loop. Gameplay objects stay hidden for the whole wipe; art objects are
        // hidden only after it.
        while (transition != 1)
        {
            transition = Mathf.MoveTowards(transition, 1, Time.deltaTime * (0.5f * transitionSpeed));
            yield return 0;
        }
        if (artObjects)
        {
            artObjects.SetActive(false);
        }
        Samus.instance.ManuallySetToLaserSight();
        inCyberSpace = true;
    }

    IEnumerator TransitionFromAscii()
    {
        if (artObjects)
        {
            artObjects.SetActive(true);
        }
        transition = 0;
        wipeFromAscii = true;

        while (transition != 1)
        {
            // Fixed rate of 0.25 per second, so the wipe out takes four seconds whatever speed
            // Enable was given.
            transition = Mathf.MoveTowards(transition, 1, Time.deltaTime * 0.25f);
            yield return 0;
        }        
        if (gameplayObjects)
        {
            gameplayObjects.SetActive(true);
        }
        inCyberSpace = false;
        // Disabling stops OnRenderImage and triggers OnDisable, which destroys the material.
        enabled = false;
    }

    public void LocalHackWasSuccessful()
    {
       
    }

    /// <summary>
    /// Drops any RenTex already present, detaches it from waterCam, publishes this component as
    /// instance, and returns the droid emission and laser texture to their normal state.
    /// </summary>
    void Awake()
    {
        if (RenTex)
        {
            Destroy(RenTex);
        }
        if (waterCam)
        {
            waterCam.targetTexture = null;
        }
        RenTex = null;
        instance = this;

        if (droidMat)
        {
            droidMat.SetColor("_EMI", droidBaseColor);
        }
        laserSignMat.mainTexture = redLaser;
    }

    void CreateRenTex()
    {
    }

    void OnDisable()
    {
        if (asciiMaterial)
        {
            DestroyImmediate(asciiMaterial);
        }
    }

    public override bool CheckResources()
    {
        CheckSupport(false);

        // Textures and cell sizes are pushed only when the material is created, so they hold
        // whatever RenTex, actualWidth and actualHeight were at that moment.
        if (!asciiMaterial)
        {
            asciiMaterial = CheckShaderAndCreateMaterial(asciiShader, asciiMaterial);
            asciiMaterial.SetTexture("_RenderTex", RenTex);
            asciiMaterial.SetTexture("_AsciiTex", asciiTex);

            asciiMaterial.SetFloat("_SizeX", actualWidth);
            asciiMaterial.SetFloat("_SizeY", actualHeight);
        }

        if (!isSupported)
            ReportAutoDisable();
        return isSupported;
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Until Enable has built RenTex, the frame is copied unchanged.
        if (!CheckResources() || !init)
        {
            Graphics.Blit(source, destination);
            return;
        }

        if (wipeFromAscii)
        {
            asciiMaterial.SetFloat("_WipeToAscii", 1);
        }
        else if (!wipeFromAscii)
        {
            asciiMaterial.SetFloat("_WipeToAscii", 0);
        }
        asciiMaterial.SetFloat("_Transition", transition);

        Graphics.Blit(source, destination, asciiMaterial);
    }

    void Update()
    {
        // Starts a JackOut coroutine when the key reads as held and none is already running.
        if (Inputs.GetKey(Inputs.keyJackOut) && !jackingOut)
        {
            StartCoroutine(JackOut());
        }
    }

    /// <summary>
    /// Undoes the look of Enable and wipes out. It leaves the player's position and facing, the
    /// callback, the cyberspace objects and waterCam as they are.
    /// </summary>
    public void RemoveAsciiWithoutJackout()
    {
        StartCoroutine(TransitionFromAscii());
        if (laserSight)
        {
            laserSight.SetWidth(0.04f, 0.04f);
        }
        laserSignMat.mainTexture = redLaser;
        if (droidMat)
        {
            droidMat.SetColor("_EMI", droidBaseColor);
        }
        Samus.instance.ManuallySetToFlashLight();
    }

    public void JackOutFromScript()
    {
        if (!jackingOut)
        {
            StartCoroutine(JackOut());
        }
    }

    /// <summary>
    /// Restores the player and camera first, then holds UseWiFi at its midpoint with speed 0 while
    /// the four-second wipe out runs. It then resumes the animation and waits for it to end, and
    /// only after that resets the droid colour, notifies the callback and clears jackingOut.
    /// </summary>
    IEnumerator JackOut()
    {
        jackingOut = true;
        Samus.state = Samus.State.NIS;
        if (cyberSpaceObjects != null)
        {
            cyberSpaceObjects.SetActive(false);
        }
        if (waterCam)
        {
            waterCam.gameObject.SetActive(false);
        }
        Samus.instance.myTransform.position = recordedSamusPositionOnHack;
        Samus.instance.CameraTriggerExited();
        PlayerCameraController.instance.SnapToTarget();
        Samus.instance.currentSpeed = 0;
        if (laserSight)
        {
            laserSight.SetWidth(0.04f, 0.04f);
        }
        laserSignMat.mainTexture = redLaser;
        Samus.instance.anim.Play("UseWiFi");
        Samus.instance.anim["UseWiFi"].normalizedTime = 0.5f;
        Samus.instance.anim["UseWiFi"].speed = 0;
        Samus.facingLeft = recordedFacing;        
        // Yielding the nested coroutine waits until TransitionFromAscii has finished.
        yield return StartCoroutine(TransitionFromAscii());
        Samus.instance.anim["UseWiFi"].speed = 1;
        while (Samus.instance.anim.IsPlaying("UseWiFi"))
        {
            yield return 0;
        }
        if (droidMat)
        {
            droidMat.SetColor("_EMI", droidBaseColor);
        }
        if (callBackScript != null)
        {
            callBackScript.OnPlayerExitHack();
        }
        jackingOut = false;

    }


}
