/*
 * Runs the droid boss fight. Entering the trigger plays an intro and the "Fight" conversation,
 * after which the droid attacks and a text energy bar appears. Each kick reported through
 * OnKickDelegate starts a recharge round: the room dims, both KillRoomGenerators open for up to
 * five seconds, and a new droid spawns with energy scaled by the bar. A droid spawned once two
 * generators are destroyed can die. DroidDefeated and SaveManager_Load restore the ladder and data
 * points.
 */
using System.Collections;
using UnityEngine;

public class EndBossNIS : SavableObject {
    public GameObject ladder;

    public WireSpool wireSpool;

    public GameObject droid;

    public GameObject dataPoints;

    public Material[] mainMatsToDim;

    public GameObject[] objectsToDim;

    public GameObject[] objectsToDestroyOnEnd;

    public Material brightCordMat;

    public KillRoomGenerator rightGenerator;

    public KillRoomGenerator leftGenerator;

    public Renderer engine;

    /// <summary>
    /// Incremented by GeneratorDestroyed and compared with exactly 2 when the next droid spawns.
    /// </summary>
    public int generatorsDistroyed;

    public Rigidbody hangingLight;

    private float letterboxOffset;

    public GameObject rechargingDroid;

    public Renderer rechargingDroidRenderer;

    private Material rechargingDroidMat;

    public GameObject droidPrefab;

    public Transform[] spawnPoints;

    public Transform[] celingSpawnPoints;

    public ParticleSystem rechargeParticle1;

    public ParticleSystem rechargeParticle2;

    public Transform escapePoint;

    public EnemyDomesticDroid spawnedDroidScript;

    private bool displayGUI;

    /// <summary>
    /// Energy fraction from 0 to 1 that the bar shows while no droid script is held. RechargeBars
    /// raises it toward 1, and it is multiplied into the next droid's energy.
    /// </summary>
    private float bullshitBar;

    private Texture2D healthBar;

    private Rect healthBarRect;

    private Rect healthBarBGRect;

    /// <summary>
    /// GeneratorDestroyed sets this to end the recharge window early; each round resets it first.
    /// </summary>
    private bool generatorShot;

    /// <summary>
    /// Set in Start; BossWarpTrigger reads it to call Mercy.
    /// </summary>
    public static EndBossNIS instance;

    private float savedEnergy;

    public EndBossNIS() {
    }

    private void Start() {
        // Sets the GUI offset by aspect ratio. Within 0.1 of 1.33 (for example 1024x768) it is 8%
        // of height, or 61.44 px. Within 0.1 of 1.6 it is 2%. Other ratios, such as 16:9, keep 0.
        float v = (float)Screen.width / (float)Screen.height;
        if (Mathf.Abs(v - 1.33f) < 0.1f) {
            letterboxOffset = Screen.height * 0.08f;
        } else if (Mathf.Abs(v - 1.6f) < 0.1f) {
            letterboxOffset = Screen.height * 0.02f;
        }
        instance=this;
        brightCordMat.SetFloat("_Modulator", 0f);
        // Renderer.material gives this renderer its own material instance, so the glow changes
        // during recharge leave the shared asset alone.
        rechargingDroidMat = rechargingDroidRenderer.material;
        DimMats();

        healthBar = Resources.Load("Pixels/HealthBarRed") as Texture2D;
    }

    private void TriggerEntered() {
        StartCoroutine( StartSequencce() );
        if (AfterWipeScreen.instance) {
            AfterWipeScreen.instance.MusicNoLongerNecessary();
        }
    }

    private IEnumerator StartSequencce() {
        yield return null;
        yield return null;
        yield return null;
        AudioWrapper.PostEvent("Area2_MainframeEscapeStop", Level2AmbienceAndMusic.go);
        AudioWrapper.EnableCombatMusic();
        UserData.hasSemiAuto = true;
		BrightenMats();
        Samus.instance.transferToNIS = true;
        // Destroying the trigger collider keeps this sequence from starting a second time.
        Destroy(collider);
        wireSpool.shouldCollapse = true;
        ladder.SetActive(false);
        droid.SetActive(true);

        droid.BroadcastMessage("Init_StalkFall_NIS_KillRoomBoss");
        spawnedDroidScript = droid.GetComponentInChildren<EnemyDomesticDroid>();
        spawnedDroidScript.OnKickDelegate += new Delegates.VoidDelegate(smashLight);
		StartCoroutine(WaitForSequenceToBegin());
    }

    private IEnumerator WaitForSequenceToBegin() {
        // Polls every frame until Samus.state is NIS, then waits two seconds before opening the
        // conversation.
        while (Samus.state != Samus.State.NIS) {
            yield return null;
        }
        yield return new WaitForSeconds(2f);
        DialogueSystem.main.Enable( ConversationBuilder.BuildConversationWithName( "Fight" ), this);
    }

    private void RebuildMyChoicePlease() {
    }

    private void DialogueEnd() {
        AudioWrapper.PostEvent("Area2_BossMusic", this.gameObject);
        // OnGUI draws the boss name and bar only while this flag is true.
        displayGUI = true;
        Samus.instance.transferToNIS = false;
        Samus.state = Samus.State.Idle;
        droid.BroadcastMessage("SwithToPouncingAndPlayAnim");
    }

    public void PowerCellPickedUp() {
        foreach ( GameObject g in objectsToDestroyOnEnd ) {
            Destroy( g );
        }
    }

    public void DroidWounded() {
        displayGUI = false;
        AudioWrapper.PostEvent("Area2_BossMusicStop", gameObject);
    }

    public void DroidDefeated() {
		SaveManager.AddGameObjectToSaveList(gameObject);
		ladder.SetActive(true);
        dataPoints.SetActive(true);

		UserData.canLie = true;
        SaveManager.Save();
    }

    private void DroidDead() {
    }

    private void ActivateGenerators() {
        AudioWrapper.PostEvent("E2_Boss_GeneratorRecharge", engine.gameObject);
        leftGenerator.EnableMe();
        rightGenerator.EnableMe();
    }

    private void DeactivateGenerators() {
        AudioWrapper.PostEvent("E2_Boss_GeneratorPowerDown", engine.gameObject);
        leftGenerator.DisableMe();
        rightGenerator.DisableMe();
        engine.material.SetFloat("_Modulator", 0f);
    }

    private void smashLight() {
        // Stores the kicking droid's remaining energy as a fraction; for example, 30 of 100 gives
        // 0.3. Clearing spawnedDroidScript makes OnGUI show bullshitBar until the next droid
        // spawns.
        savedEnergy = spawnedDroidScript.energy;
        bullshitBar = spawnedDroidScript.energy / spawnedDroidScript.energyOnStart;
        spawnedDroidScript = null;
        generatorShot = false;
        StartCoroutine(PlayDomesticDroidRecharge());
    }

    private void DimMats() {
        // objectsToDim[0] is the sound source, so the array needs at least one element;
        // BrightenMats has the same need.
        AudioWrapper.PostEvent("E2_Boss_LightsOff", objectsToDim[0]);
        foreach ( Material m in mainMatsToDim ) {
            m.SetFloat("_divDistance", 150000);
        }
    }

    private IEnumerator PlayCelingSpawnDude() {
        generatorShot = false;
        hangingLight.AddForce(new Vector3(100, 0, 0));
        yield return new WaitForSeconds(1f);
        DimMats();
        yield return new WaitForSeconds(2f);
    }

    private IEnumerator PlayDomesticDroidRecharge() {

        generatorShot = false;
        AudioWrapper.PostEvent("E2_Boss_LampHit", hangingLight.gameObject);
        hangingLight.AddForce(new Vector3(100, 0, 0));
        yield return new WaitForSeconds(1f);
        DimMats();
        yield return new WaitForSeconds(3f);
        AudioWrapper.PostEvent("E2_Boss_GeneratorWarmUp", engine.gameObject);
        rechargingDroid.SetActive(true);
        rechargingDroid.animation.Play();
        rechargingDroidMat.SetFloat("_GlowAmount", 1f);
        rechargingDroidMat.SetFloat("_BlendAmount", 1f);
		engine.material.SetFloat("_Modulator", 0.6f);
        rechargeParticle1.emissionRate = 100;
        rechargeParticle2.emissionRate = 100;
        yield return new WaitForSeconds(2f);
        // The bar refills at 0.5 per second, so from 0.3 it reaches 1 after 1.4 seconds. It runs
        // as its own coroutine and keeps going after the window closes.
        ActivateGenerators();
        StartCoroutine(RechargeBars());
        float t = 0f;
        // The window lasts 5 seconds unless generatorShot becomes true. MoveTowards lands exactly
        // on 5, so the inequality test ends the loop.
        while (t != 5f) {
            if (generatorShot) {
                break;
            }
            t = Mathf.MoveTowards(t, 5f, Time.deltaTime);
            yield return null;
        }
        generatorShot = true;
        DeactivateGenerators();
        rechargeParticle1.emissionRate = 0;
        rechargeParticle2.emissionRate = 0;
        rechargingDroidMat.SetFloat("_GlowAmount", 0f);
        rechargingDroidMat.SetFloat("_BlendAmount", 0f);
        rechargingDroid.SetActive(false);
        yield return new WaitForSeconds(2f);
        BrightenMats();
		PickSpawnPointAndSpawnNewDroid();
    }

    private IEnumerator RechargeBars() {
        while (bullshitBar != 1f) {
            bullshitBar = Mathf.MoveTowards(bullshitBar, 1f, Time.deltaTime / 2f);
            yield return null;
        }
    }

    private void PickSpawnPointAndSpawnNewDroid() {
        // Chooses the spawn point nearest the player. Points 10000 or more away never win; if none
        // is closer, index 0 is used.
        float dis = 10000f;
        int closest = 0;
        for (int i = 0; i < spawnPoints.Length; i++) {
            if (Vector3.Distance(Samus.instance.transform.position, spawnPoints[i].position) < dis) {
                dis = Vector3.Distance(Samus.instance.transform.position, spawnPoints[i].position);
                closest = i;
            }
        }

        droid = Instantiate(droidPrefab, spawnPoints[closest].position, Quaternion.identity) as GameObject;
        droid.BroadcastMessage("Init_StalkFall_KillRoomBoss");
        spawnedDroidScript = droid.GetComponentInChildren<EnemyDomesticDroid>();
        spawnedDroidScript.escapeTarget = escapePoint;
        spawnedDroidScript.useEscapeTargetExplicitly = true;
        // Scales the prefab's energy by the bar at spawn time; for example, 100 times 0.8 gives
        // 80.
        spawnedDroidScript.energy *= bullshitBar;
        //If this is the last generator we have distroyed deactivate the callback and set continute to be true
        if (generatorsDistroyed == 2) {
            spawnedDroidScript.DeathDelegate += new Delegates.VoidDelegate(DroidDead);
            Debug.Log("Added delegate");
            spawnedDroidScript.canDie = true;
        } else {
            
            // Hooking smashLight again makes this droid's kick start another recharge round.
            spawnedDroidScript.OnKickDelegate += new Delegates.VoidDelegate(smashLight);
        }
    }

    private void BrightenMats() {
        AudioWrapper.PostEvent("E2_Boss_LightsOn", objectsToDim[0]);
        foreach ( Material m in mainMatsToDim ) {
            m.SetFloat("_divDistance", 150f);
        }
    }

    /// <summary>
    /// Called from KillRoomGenerator.BlasterHit; setting generatorShot ends the running recharge
    /// window.
    /// </summary>
    public void GeneratorDestroyed() {
        AudioWrapper.PostEvent("E2_Boss_GeneratorPowerDown", engine.gameObject);
        generatorShot = true;
        generatorsDistroyed += 1;
    }

    void OnGUI() {
        if ( displayGUI ) {
            GUI.skin = GlobalGUI.hudSkin;
            float d = bullshitBar;
            if ( spawnedDroidScript ) {
                d = spawnedDroidScript.energy / spawnedDroidScript.energyOnStart;
            }
            string str = "|";
            // Each of the 28 cells is prepended, so cell 0 ends up rightmost and the bar fills
            // from the right. With d = 0.5, cells 0 to 14 pass 14 >= i, giving 13 spaces then 15
            // dashes. With d = 0, every cell is a space.
            for ( int i = 0; i < 28; i++ ) {
                if ( d * 28f >= i && d > 0 ) {
                    str = "-" + str;
                } else {
                    str = " " + str;
                }
            }
            str = "|" + str;
            // The name label sits at 60% of width and 83% of height, raised by letterboxOffset;
            // the bar row is 0.0196 of height below it.
            GUI.Label(new Rect(Screen.width * 0.6f,(Screen.height*0.83f) - letterboxOffset,Screen.width*0.35f,Screen.height*0.03f),Strings.BossName,"25Right");
            GUI.Label(new Rect(Screen.width * 0.6f,(Screen.height*0.83f) + (Screen.height*0.028f*0.7f) - letterboxOffset,Screen.width*0.35f,Screen.height*0.03f),str,"25Right");
        }
    }

    public override void SaveManager_Load() {
		// Restores the post-fight state from a save, then destroys the recharging droid, the droid
		// and this object.
		Debug.Log("UP");
        ladder.SetActive(true);
        dataPoints.SetActive(true);
        displayGUI = false;
		UserData.canLie = true;
		BrightenMats();
		Destroy(rechargingDroid.gameObject);
		Destroy(droid.gameObject);
		Destroy(this.gameObject);
    }

	public void Mercy() {
		spawnedDroidScript.OnMercyDestroy();
	}

}
