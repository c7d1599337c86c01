/*
 * Runs a floor sensor that casts a ray downward each frame. When a Player- or ForceField-tagged
 * collider crosses the ray, it hides the detection cones, raises the gate, flashes the light and
 * spawns dust. Once gunEnabled is set, a turret aims at the player and fires from alternating
 * barrels. The `up` flag is the state shared by Update and ScanForPlayer, and it only returns to
 * false once Samus is more than 4.5 units away. The first engagement without cloak starts PlayNIS,
 * which slows and then freezes time and hands off through CallBackFromStatusScreen and PlayPart2
 * to SetNormalTimeScale, which unlocks cloak and restores time.
 */
using System.Collections;
using UnityEngine;

public class MotionSensor : MonoBehaviour
{
    public Transform raycastPoint; // ray origin
    public Transform particlePoint; // dust particle origin
    public GameObject particle; // dust particle
    public Light redLight; // siren light
    public Material lightMat;
    public Renderer cone1; // detection cone 1
    public Renderer cone2; // detection cone 2
    public Renderer cone3; // detection cone 3
    public AnimationClip motionSensorCover;
    /// <summary>
    /// Shared by ScanForPlayer and Fire; each raycast overwrites it, and it is read only right
    /// after the cast that filled it.
    /// </summary>
    RaycastHit hit; // collided object
    bool up = false; // determines if gate is up or down
    public Transform gate; // gate that moves up and down
    /// <summary>
    /// Local y targets the gate moves between at 10 units per second.
    /// </summary>
    private float gateUpPos = 3.7439f; // position of up gate
    private float gateDownPos = 0.328f; // position of down gate
    /// <summary>
    /// Cached gate height, seeded in Start; Update moves this value and writes it back, so any
    /// other change to the gate's y is overwritten.
    /// </summary>
    float yPos;
    public bool gunEnabled = false;
    public bool contact = false;
    public Transform gun; // gun that will follow player
    public Transform player; // player object
    public GameObject muzzleFlash; // muzzle flash prefab
    public Transform barrel; // location of muzzle flash
    public Transform barrel2; // other location of muzzle flash
    /// <summary>
    /// Cleared whenever the gate is down or Samus hides, so every new engagement waits its own
    /// one-second warm-up again.
    /// </summary>
    bool firing = false; // is gun firing
    float fireWarmUpTime = 0; // time firing begins
    /// <summary>
    /// Time.time of the last shot.
    /// </summary>
    float shotClock = 0; // clock representing how long ago a shot was fired
    GameObject spawnedMuzzleFlash; // each shot spawns a muzzle flash
    public GameObject gunImpactEffect_Sparks; // prefab that hit effect is instantiated from which has sparks
    public GameObject gunImpactEffect_Rock; // prefab that hit effect is instantiated from which has rock debris
    public GameObject gunImpactEffect_Shield; // prefab that hit effect is instantiated from which has forcefield sparks
    /// <summary>
    /// Keeps PlayNIS to at most one start per sensor instance.
    /// </summary>
    bool hasStartedNIS = false;
    /// <summary>
    /// Alternates muzzle flashes between the two barrels; it starts false, so the first shot uses
    /// barrel2.
    /// </summary>
    bool topBarel = false;
    /// <summary>
    /// Set when Samus hides while the gate is up. It blocks the gun for the rest of that raise,
    /// even after she stops hiding, and is cleared only when the gate closes.
    /// </summary>
    bool didCamo = false;
    public AudioClip machineGunSound;
    public AudioClip scanSound;
    public AudioSource warningLightSource;

    // Use this for initialization
    void Start()
    {
        yPos = gate.localPosition.y;
        // Replaces any assigned player with the PlayerChest-tagged object; the gun aims at this
        // transform.
        player = GameObject.FindGameObjectWithTag("PlayerChest").transform;
        AudioWrapper.PostEvent("Area1_MotionSensorScan", gameObject);
    }


    // Update is called once per frame
    void Update()
    {
        // Scanning runs before gate movement, so a detection starts raising the gate on the same
        // frame.
        ScanForPlayer(); // first test for player

        // if motion sensor is up
        if (up)
        {
            // open gate
            if (yPos != gateUpPos)
            {
                // MoveTowards lands exactly on the target, so the inequality check stops the
                // writes once the gate arrives; the 3.416-unit travel takes about 0.34 s.
                yPos = Mathf.MoveTowards(yPos, gateUpPos, Time.deltaTime * 10f);
                gate.localPosition = new Vector3(gate.localPosition.x, yPos, gate.localPosition.z);
            }


            // close gate when samus get's a certain distance away
            if (Vector3.Distance(transform.position, Samus.instance.transform.position) > 4.5f)
            {
                // Resetting here restores the cones and the scan sound; firing itself is cleared
                // by ScanForPlayer on the next frame.
                up = false;
                cone1.enabled = true;
                cone2.enabled = true;
                cone3.enabled = true;
                didCamo = false;
                AudioWrapper.PostEvent("Area1_MotionSensorScan", gameObject);
                // Fallback path that plays the looping scan clip directly at volume 0.3.
                if (AudioWrapper.notUsingWwise)
                {
                    audio.clip = scanSound;
                    audio.loop = true;
                    audio.volume =.3f;
                    audio.Play();
                }
            }
        }
        // else keep gate down
        else
        {
            if (yPos != gateDownPos)
            {
                yPos = Mathf.MoveTowards(yPos, gateDownPos, Time.deltaTime * 10f);
                gate.localPosition = new Vector3(gate.localPosition.x, yPos, gate.localPosition.z);
            }
        }
    }

    void ScanForPlayer()
    {
        // if not raised
        if (!up)
        {
            // The length of 5 only affects the debug ray; the raycast below uses its own 500-unit
            // maximum distance.
            Vector3 direction = transform.TransformDirection(Vector3.down * 5); // local down multiplied by length
            Debug.DrawRay(transform.position, direction);
            int mask = ~(1 << 2 | 1 << 14); // ignore layers 2 and 14
            // cast ray down
            if (Physics.Raycast(transform.position, direction, out hit, 500, mask))
            {
                // Either tag counts as a crossing, so a shielded Samus triggers the sensor as
                // well.
                if (hit.transform.tag == "Player" || hit.transform.tag == "ForceField")
                {
                    if (!up)
                    {
                        cone1.enabled = false;
                        cone2.enabled = false;
                        cone3.enabled = false;
                        // From the next frame on, ScanForPlayer takes the raised branch and Update
                        // opens the gate.
                        up = true;
                        StartCoroutine(PlayDust());
                        StartCoroutine(FlashLight());
                        AudioWrapper.PostEvent("Area1_MotionSensorPlayerCrossedBeam", gameObject);
                        if (AudioWrapper.notUsingWwise)
                        {
                            // The warning sound plays on its own source while the main source
                            // stops the scan loop.
                            StartCoroutine(PlayWarningSound());
                            audio.Stop();
                        }
                        // The tutorial runs only until UserData records that it has been seen.
                        if (!UserData.hasSeenStatusTutorial)
                            StartCoroutine(StatusTutorial());
                    }

                }
            }
            // Reset on every frame while the gate is down, so the gun always restarts its warm-up
            // after a raise.
            firing = false;
        }
        // else gate is up
        else
        {
            // samus is not hiding
            if (Samus.state != Samus.State.Hiding && !didCamo && gunEnabled)
            {
                // Fires only while Samus is not hiding, has not hidden during this raise, and the
                // gun is enabled.
                AimAndFireGun();

                // The cover and slow-time sequence starts only while cloak is still locked.
                if (!hasStartedNIS && !UserData.canCloak)
                {
                    hasStartedNIS = true;
                    StartCoroutine(PlayNIS());
                }
            }
            // else Samus has camo
            // gate is still up
            else if (Samus.state == Samus.State.Hiding)
            {
                // Hiding stops the fire loop; the hid event and the audio stop happen once per
                // raise.
                firing = false;
                if (!didCamo)
                {
                    AudioWrapper.PostEvent("Area1_MotionSensorPlayerHidWhileGunFiring", raycastPoint.gameObject);
                    if (AudioWrapper.notUsingWwise && audio.isPlaying)
                        audio.Stop();
                    didCamo = true;
                }
            }
        }
    }

    /// <summary>
    /// If Samus is busy, it requests NIS, waits for her to enter it, then jumps the startle to 60%
    /// and waits until 75%. Otherwise it forces NIS, stops her and holsters the weapon. Either path
    /// then opens the "Need Camo" dialogue, whose end calls StatusTutorialMotionSensor.
    /// </summary>
    IEnumerator StatusTutorial()
    {
        // Transfer Samus to NIS
        if (Samus.state != Samus.State.Walking && Samus.state != Samus.State.WalkingWithWeapon) // in the middle of something, wait for her to finish.
        {
            Samus.instance.transferToNIS = true;
            while (Samus.state != Samus.State.NIS)
                yield return null;
            Samus.instance.anim.CrossFade("MotionSensorStartle");
            // Skips most of the startle animation when the handover to NIS was delayed.
            Samus.instance.anim["MotionSensorStartle"].normalizedTime = .6f;
            while (Samus.instance.anim["MotionSensorStartle"].normalizedTime < .75f) yield return null;
        }
        else
        {
            Samus.state = Samus.State.NIS;
            Samus.instance.currentSpeed = 0f;
            StartCoroutine(Samus.instance.HolsterWeaponNIS());
            Samus.instance.anim.CrossFade("MotionSensorStartle");
            while (Samus.instance.anim["MotionSensorStartle"].normalizedTime < .75f) yield return null;
        }
        BlurryTextWriter.instance.Clear();
        DialogueSystem.main.Enable(ConversationBuilder.BuildConversationWithName("Need Camo"), this, new Delegates.VoidDelegate(StatusScreen.instance.StatusTutorialMotionSensor));
    }

    IEnumerator PlayDust()
    {
        yield return new WaitForSeconds(.3f);
        Instantiate(particle, particlePoint.position, Quaternion.identity);
    }

    IEnumerator FlashLight()
    {
        // Fifteen on/off cycles of 0.4 s give about 6 s of flashing, with the material's
        // _Modulator switched between 0.5 and 0.
        for (int i = 0; i < 15; i++)
        {
            redLight.enabled = true;
            lightMat.SetFloat("_Modulator", .5f);
            yield return new WaitForSeconds(.2f);
            redLight.enabled = false;
            lightMat.SetFloat("_Modulator", 0f);
            yield return new WaitForSeconds(.2f);
        }
    }

    IEnumerator PlayWarningSound()
    {
        warningLightSource.Play();
        // Time.time is scaled, so the 4.2 s window stretches when time is slowed.
        float t = Time.time + 4.2f;
        while (t > Time.time)
        {
            yield return null;

        }
        warningLightSource.Stop();
    }

    void AimAndFireGun()
    {
        if (gunEnabled)
        {
            // look at Samus for 1 second then fire
            gun.LookAt(player, new Vector3(0, -1, 0));
            if (!firing)
            {
                // The first aim frame records the start of the warm-up; Fire runs only after more
                // than one second has passed and while health is above 0.
                fireWarmUpTime = Time.time;
                firing = true;

            }
            else if (fireWarmUpTime + 1f < Time.time && Samus.instance.health > 0)
            {
                Fire();
            }
        }
    }

    void Fire()
    {
        // if shotClock is set up and fires for every .15 seconds
        // while not paused
        if (shotClock + .15f < Time.time && Time.timeScale > .1f)
        {
            shotClock = Time.time; // resets shotClock
            AudioWrapper.PostEvent("Area1_MotionSensorFireMachinegun", raycastPoint.gameObject);
            if (AudioWrapper.notUsingWwise)
            {
                audio.clip = machineGunSound;
                audio.loop = false;
                audio.volume = 1f;
                audio.Play();
            }
            if (topBarel)
            {
                spawnedMuzzleFlash = Instantiate(muzzleFlash, barrel.position, barrel.rotation) as GameObject;
                topBarel = false;
            }
            else
            {
                spawnedMuzzleFlash = Instantiate(muzzleFlash, barrel2.position, barrel2.rotation) as GameObject;
                topBarel = true;
            }
            // Start rotation is (180 − gun pitch) degrees in radians; a pitch of 30 gives 150°,
            // about 2.62 rad.
            spawnedMuzzleFlash.GetComponent<ParticleSystem>().startRotation = (-gun.eulerAngles.x + 180) * Mathf.Deg2Rad;

            // Shots travel along the raycastPoint's local back axis; the ×10 only sets the debug
            // ray's length, since the raycast has no distance limit.
            Vector3 direction = raycastPoint.TransformDirection(Vector3.back) * 10; // local blaster direction multiplied by length

            // determine point of impact
            if (Physics.Raycast(raycastPoint.position, direction, out hit))
            {
                // Receivers get {0.1, hit x, hit y}; colliders without a BlasterHit method are
                // skipped.
                float[] values = { .1f, hit.point.x, hit.point.y };
                hit.collider.SendMessage("BlasterHit", values, SendMessageOptions.DontRequireReceiver);

                if (hit.collider.gameObject.tag == "Player")
                {
                    // The effect is chosen by tag and rotated so that its local left points back
                    // along the shot.
                    Instantiate(gunImpactEffect_Sparks, hit.point, Quaternion.FromToRotation(Vector3.left, -direction));
                }
                else if (hit.collider.gameObject.tag == "ForceField")
                {
                    Instantiate(gunImpactEffect_Shield, hit.point, Quaternion.FromToRotation(Vector3.left, -direction));
                }
                else
                {
                    Instantiate(gunImpactEffect_Rock, hit.point, Quaternion.FromToRotation(Vector3.left, -direction));
                }
            }
            Debug.DrawRay(raycastPoint.position, direction, Color.red);
        }
    }

    /// <summary>
    /// Takes control of Samus, plays the cover clip added at runtime, and waits until energy is 0.3
    /// or lower. It then slows time, writes three lines, freezes time, waits for the status-screen
    /// key and starts the Camo activation with CallBackFromStatusScreen.
    /// </summary>
    IEnumerator PlayNIS()
    {
        // Transfer Samus to NIS
        if (Samus.state != Samus.State.Walking) // in the middle of something, wait for her to finish.
        {
            Samus.instance.transferToNIS = true;
            while (Samus.state != Samus.State.NIS)
                yield return null;
        }
        else
        {
            Samus.state = Samus.State.NIS;
            Samus.instance.currentSpeed = 0f;
        }
        Samus.instance.anim.AddClip(motionSensorCover, "motionSensorCover");
        Samus.instance.anim.CrossFade("motionSensorCover");
        while (Samus.instance.energy > 0.3f)
        {
            yield return null;
        }
        AudioWrapper.PostEvent("Area1_MotionSensorNISSlowDownTime", gameObject);
        while (Time.timeScale != .011f)
        {
            // deltaTime is scaled, so dividing by timeScale gives the real frame time; the scale
            // therefore falls about 0.75 per real second, taking roughly 1.3 s to go from 1 to
            // 0.011.
            Time.timeScale = Mathf.MoveTowards(Time.timeScale, .011f, .75f * (Time.deltaTime / Time.timeScale));
            if (AudioWrapper.notUsingWwise)
            {
                // Audio pitches follow the same ramp as time.
                audio.pitch = Mathf.MoveTowards(audio.pitch, .011f, .75f * (Time.deltaTime / Time.timeScale));
                warningLightSource.pitch = Mathf.MoveTowards(warningLightSource.pitch, .011f, .75f * (Time.deltaTime / Time.timeScale));
            }
            yield return null;
        }
        if (AudioWrapper.notUsingWwise) {
            audio.Stop();
        }

        yield return new WaitForSeconds(TimeGauge.Gauge(0.5f));
        BlurryTextWriter.instance.WriteLine(1, Strings.UserDeathImminent, false);
        yield return new WaitForSeconds(TimeGauge.Gauge(1f));
        BlurryTextWriter.instance.WriteLine(2, Strings.CamoRequired, false);
        yield return new WaitForSeconds(TimeGauge.Gauge(2f));
        BlurryTextWriter.instance.WriteLine(3, Strings.StatusScreenUpdated, false);
        yield return new WaitForSeconds(TimeGauge.Gauge(1f));
        // Freezes time; the null yields below still resume every frame, so the key poll keeps
        // running.
        Time.timeScale = 0f;
        while (!Inputs.GetKeyDown(Inputs.keyStatusScreen))
            yield return null;
        Samus.instance.EnableStatusScreen();

        StartCoroutine(StatusScreen.instance.PlayActivateSequence("Camo", new Delegates.VoidDelegate(CallBackFromStatusScreen)));
    }

    /// <summary>
    /// Plays the startle and holds it at 18.5% by setting the speed to zero.
    /// </summary>
    IEnumerator PlayStartleAndStopAtOnePoint()
    {
        Samus.instance.anim.CrossFade("MotionSensorStartle");
        while (Samus.instance.anim["MotionSensorStartle"].normalizedTime < .185f)
            yield return null;
        Samus.instance.anim["MotionSensorStartle"].speed = 0f;
    }

    void CallBackFromStatusScreen()
    {
        // Refills energy and shields and unlocks cloak. Because canCloak is now set, later raises
        // never start PlayNIS again.
        Samus.instance.energy = 1f;
        Samus.instance.ReApplyShieldsNoSound();
        TutorialMessages.Disable();
        UserData.canCloak = true;
        BlurryTextWriter.instance.Clear();
        StartCoroutine(PlayPart2());
    }

    // use camo
    IEnumerator PlayPart2()
    {
        TutorialMessages.DisplayMessage(Strings.HoldToCloak);
        Samus.instance.anim.CrossFade("Idle");
        // Waits for the camo input, then starts restoring time and hands control back by clearing
        // transferToNIS and setting Idle.
        while (!Inputs.IsHoldingCamo())
            yield return null;
        TutorialMessages.Disable();
        StartCoroutine(SetNormalTimeScale());
        Samus.instance.transferToNIS = false;

        Samus.state = Samus.State.Idle;
        BlurryTextWriter.instance.WriteLine(1, Strings.CamoSystemActivated);
        yield return new WaitForSeconds(1f);
        OnScreenMessages.ShowText(Strings.IShouldLetTheDoorOpen);

        // Removes the clip that PlayNIS added, after the one-second message delay.
        Samus.instance.anim.RemoveClip("motionSensorCover");
    }

    IEnumerator SetNormalTimeScale()
    {
        // Starting from 0.1 instead of the frozen 0 keeps the step's division by timeScale
        // defined; the ramp then climbs about 1 per real second, so it takes roughly 0.9 s to
        // reach 1.
        Time.timeScale = 0.1f;
        AudioWrapper.PostEvent("Area1_MotionSensorNISReturnTimeToNormal", gameObject);
        while (Time.timeScale != 1f)
        {
            Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1f, 1f * (Time.deltaTime / Time.timeScale));
            if (AudioWrapper.notUsingWwise)
            {
                audio.pitch = Mathf.MoveTowards(audio.pitch, 1f, 1f * (Time.deltaTime / Time.timeScale));
                warningLightSource.pitch = Mathf.MoveTowards(warningLightSource.pitch, 1f, 1f * (Time.deltaTime / Time.timeScale));
            }
            yield return null;
        }
        // Stops the main source once normal time is back.
        if (AudioWrapper.notUsingWwise)
        {
            audio.Stop();
        }
    }

}
