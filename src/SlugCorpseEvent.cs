/*
 * Runs a corpse encounter in which a slug crawls from a spawn point to hover over a body. It burns
 * and retreats while the flashlight holds on it, and a new slug spawns whenever the current one is
 * gone. The first kill drops a coin, bumps the corpse and starts acid dripping, and each stage is
 * saved under a key that SaveManager_Load replays. BeginEndSequence stops Update and plays a
 * scripted ending: the slug drags the corpse, head and hand come off, the electrical box is called
 * back and the scene pieces are destroyed. Update and the flashlight handlers share burning,
 * highlighted and the two timestamps.
 */
using UnityEngine;
using System.Collections;

public class SlugCorpseEvent : SavableObject
{
    /// <summary>
    /// Set in Start to whichever instance starts last.
    /// </summary>
    public static SlugCorpseEvent instance;

    public Transform pointOverBody;
    public Transform spawnPoint;
    public Transform pointOverFoot;
    public Transform corpseParent;

    public GameObject corpsePoint;

    public GameObject slug;
    public GameObject slugPrefab;
    public Transform slugTransform;
    public Animation slugAnim;

    public Animation corpseAnim;

    /// <summary>
    /// True while the slug heads back to the spawn point; false while it heads for the point over
    /// the body.
    /// </summary>
    public bool highlighted;
    bool killedASlug;

    public GameObject coin;
    public GameObject coinFlicker;

    public GameObject hand;
    public GameObject head;

    public GameObject headSpawn;
    public GameObject handSpawn;

    public GameObject headParticle;
    public GameObject handParticle;

    bool burning;
    /// <summary>
    /// Time.time stamps read by Update's two-second delays: burnTime when burning began,
    /// unHighlightTime when it stopped.
    /// </summary>
    float burnTime;
    float unHighlightTime;

    public ParticleSystem steamEmitter;

    public AudioSource sizzleAudio;
    public AudioSource mainAudio;
    AudioSource[] foundSources;

    /// <summary>
    /// Lets Update cross-fade to Idle once per arrival instead of every frame.
    /// </summary>
    bool arrivedAtPoint;

    public GameObject exitBats;

    public GameObject drippingAcid;
    public GameObject drippingAcidDP;

    bool canScreech = true;

    public GameObject onCompletionSavePoint;

    public GameObject headLandParticle;
    public GameObject handLandParticle;

    /// <summary>
    /// Rises each time Update finds no slug; on the third time a message is shown.
    /// </summary>
    int killCount = 0;

    void Start()
    {
        instance = this;
    }

    void Update()
    {
        // A destroyed GameObject compares equal to null in Unity, so a killed slug falls into the
        // else branch.
        if(slug != null)
        {
            if(!highlighted)
            {
                // Approaching: the slug moves toward the body at 1 unit per second unless it is
                // burning.
                if(!burning && slugTransform.position != pointOverBody.position)
                {
                    arrivedAtPoint = false;
                    slugTransform.position = Vector3.MoveTowards(slugTransform.position, pointOverBody.position, Time.deltaTime*1);
                }
                else if(!arrivedAtPoint)
                {
                    arrivedAtPoint = true;
                    slugAnim.CrossFade("Idle");
                }

                // Two seconds after burnTime the slug turns to retreat. Example: burnTime 10.0
                // means highlighted becomes true from about 12.0 on.
                if(burning && burnTime + 2 < Time.time)
                {
                    highlighted = true;
                    slugAnim.CrossFade("Crawl");
                }
            }
            else
            {
                // Retreating: the slug moves back toward the spawn point whether or not it is
                // burning.
                if(slugTransform.position != spawnPoint.position)
                {
                    arrivedAtPoint = false;
                    slugTransform.position = Vector3.MoveTowards(slugTransform.position, spawnPoint.position, Time.deltaTime*1);
                }
                else if(!arrivedAtPoint)
                {
                    arrivedAtPoint = true;
                    slugAnim.CrossFade("Idle");
                }

                // Two seconds after the light leaves it, the slug turns back toward the body.
                if(!burning && unHighlightTime + 2 < Time.time)
                {
                    highlighted = false;
                    slugAnim.CrossFade("Crawl");
                }
            }

            // Only the AudioSource path is faded here. The sizzle moves by 2 per second, so it
            // goes from silent to full in half a second.
            if(sizzleAudio && AudioWrapper.notUsingWwise)
            {
                if(burning)
                {
                    sizzleAudio.volume = Mathf.MoveTowards(sizzleAudio.volume, 1, Time.deltaTime * 2);
                }
                else
                {
                    sizzleAudio.volume = Mathf.MoveTowards(sizzleAudio.volume, 0, Time.deltaTime * 2);
                }
            }
        }
        else
        {
            // The new slug starts in retreat with its timer at now, and it spawns at the spawn
            // point, so it waits two seconds there before approaching.
            canScreech = true;
            burning = false;
            highlighted = true;
            unHighlightTime = Time.time;
            killCount++;
            Debug.Log("Killed a slug was " + killedASlug);
            // First-kill effects run once. Loading CoinDropped also sets killedASlug, so they are
            // not repeated after a reload.
            if(!killedASlug)
            {
                SaveOnSlugShot();

                StartCoroutine(DropCoin());
                killedASlug = true;

                corpseAnim.Play("Bump");

                drippingAcid.SetActive(true);
                drippingAcidDP.SetActive(true);
            }

            if(killCount == 3)
            {
                OnScreenMessages.ShowText(Strings.slugsKeepSpawning);
            }
                

            // The new slug's components are fetched again because the stored references pointed
            // into the slug that was destroyed.
            slug = Instantiate(slugPrefab, spawnPoint.position, spawnPoint.rotation) as GameObject;
            slugTransform = slug.transform;

            if (AudioWrapper.notUsingWwise)
            {
                mainAudio = slug.GetComponent<AudioSource>();
                // GetComponentInChildren also searches the root object, so both fields can end up
                // on the same AudioSource.
                sizzleAudio = slug.GetComponentInChildren<AudioSource>();
            }

            steamEmitter = slug.GetComponentInChildren<ParticleSystem>();
            slugAnim = slug.GetComponentInChildren<Animation>();
        }
    }

    /// <summary>
    /// Shows the coin, posts its landing sound 0.4 seconds later and enables the flicker a second
    /// after that. The null checks let the coin be absent.
    /// </summary>
    IEnumerator DropCoin()
    {
        Debug.Log("did this happened?");

        if (corpseAnim != null)
            AudioWrapper.PostEvent("E2_2_CorpseDropsCoin", corpseAnim.gameObject);

        if(coin != null)
        {
            coin.SetActive(true);
        }

        yield return new WaitForSeconds(0.4f);

        if (coin != null)
            AudioWrapper.PostEvent("E2_2_CorpseCoinLands", corpseAnim.gameObject);

        yield return new WaitForSeconds(1f);

        if(coin != null)
        {
            coinFlicker.SetActive(true);
        }
    }

    void Fire()
    {

    }

    public void BeginEndSequence(ElectricalBox callback)
    {
        slugTransform.position = slugTransform.position;
        // Disabling the component stops Update, so no new slug spawns and the approach and retreat
        // movement can't fight the scripted path.
        enabled = false;
        StartCoroutine(EndCoroutine(callback));
    }

    /// <summary>
    /// Keeps running with the component disabled, because disabling a MonoBehaviour does not stop
    /// its coroutines.
    /// </summary>
    IEnumerator EndCoroutine(ElectricalBox callback)
    {
        AudioWrapper.PostEvent("Slug_FlashlightOn", slugAnim.gameObject);

        slugAnim.CrossFade("Crawl");

        while(slugTransform.position != pointOverFoot.position)
        {
            slugTransform.position = Vector3.MoveTowards(slugTransform.position, pointOverFoot.position, Time.deltaTime * 1);
            yield return null;
        }

        // Parented to the corpse so the slug follows the drag animation.
        slugTransform.parent = corpseParent;

        corpseAnim.Play("drag");

        // The head comes off 17.5% into the drag and the hand at 42.5%. Each swaps the attached
        // piece for its detached copy, waits a frame, posts the sound and starts the particles,
        // while separate coroutines time the landings.
        while(corpseAnim["drag"].normalizedTime < 0.175f)
        {
            yield return null;
        }

        StartCoroutine(WaitAndPlayHeadHitGround());

        head.SetActive(false);
        headSpawn.SetActive(true);

        yield return null;

        AudioWrapper.PostEvent("E2_2_CorpseHeadDetach", headSpawn);

        headParticle.SetActive(true);

        while(corpseAnim["drag"].normalizedTime < 0.425f)
        {
            yield return null;
        }

        StartCoroutine(WaitAndPlayHandHitGround());

        hand.SetActive(false);
        handSpawn.SetActive(true);

        yield return null;

        AudioWrapper.PostEvent("E2_2_CorpseHandDetach", handSpawn);

        handParticle.SetActive(true);

        while(corpseAnim.IsPlaying("drag"))
        {
            yield return null;
        }

        AudioWrapper.PostEvent("Slug_FlashlightOff", slugAnim.gameObject);

        // EventOver is saved before the callback, so a reload from here goes straight to the
        // finished state.
        SaveOnEventComplete();

        callback.EventCallBack();

        exitBats.SetActive(true);

        Destroy(corpsePoint);
        Destroy(corpseAnim.gameObject);
        Destroy(slug);
        Destroy(gameObject);
    }

    IEnumerator WaitAndPlayHeadHitGround()
    {
        // The head lands 0.85 seconds after it detaches, and the hand (below) 0.7 seconds after
        // its own detach.
        yield return new WaitForSeconds(0.85f);

        headLandParticle.SetActive(true);

        yield return null;

        AudioWrapper.PostEvent("E2_2_CorpseHeadSplat", headLandParticle.gameObject);
    }

    IEnumerator WaitAndPlayHandHitGround()
    {
        yield return new WaitForSeconds(0.7f);

        handLandParticle.SetActive(true);

        yield return null;

        AudioWrapper.PostEvent("E2_2_CorpseHeadSplat", handLandParticle.gameObject);
    }

    void FlashLightFocus()
    {
        // Ignored while the slug retreats. Otherwise it sets steam to 30, marks burning and stamps
        // burnTime.
        if(!highlighted)
        {
            steamEmitter.emissionRate = 30;
            burning = true;
            burnTime = Time.time;
            slugAnim.CrossFade("Burn");
            // canScreech keeps screech coroutines from overlapping. PlayScreech clears it for at
            // least half a second.
            if(canScreech)
            {
                StartCoroutine(PlayScreech());
            }
        }
    }

    void FlashLightUnFocus()
    {
        // This handler and FlashLightSwitchedOff reset the same state, and Update then waits two
        // seconds from unHighlightTime before the slug approaches again.
        unHighlightTime = Time.time;

        burning = false;

        AudioWrapper.PostEvent("Slug_FlashlightOff", slugAnim.gameObject);

        steamEmitter.emissionRate = 0;
    }

    void FlashLightSwitchedOff()
    {
        unHighlightTime = Time.time;

        burning = false;

        AudioWrapper.PostEvent("Slug_FlashlightOff", slugAnim.gameObject);

        steamEmitter.emissionRate = 0;
    }

    IEnumerator PlayScreech()
    {
        AudioWrapper.PostEvent("Slug_FlashlightOn", slugAnim.gameObject);

        canScreech = false;
        yield return new WaitForSeconds(0.5f);

        // On the AudioSource path the screech plays only if the slug is still burning after half a
        // second, and it then blocks new screeches for four more seconds.
        if(burning && AudioWrapper.notUsingWwise)
        {
            mainAudio.Play();
            yield return new WaitForSeconds(4);
        }

        canScreech = true;
    }

    void SaveOnGlassBreak()
    {
        Debug.Log("Adding save on glass break");
        // Records GlassBroken, the earliest of the three save stages.
        SaveManager.AddGameObjectToSaveList(gameObject, "GlassBroken");
    }

    void SaveOnSlugShot()
    {
        SaveManager.AddGameObjectToSaveList(gameObject, "CoinDropped");
    }

    void SaveOnEventComplete()
    {
        SaveManager.AddGameObjectToSaveList(gameObject, "EventOver");
        SaveManager.Save();
    }

    /// <summary>
    /// Each stage replays the earlier ones. All three redo the glass break, CoinDropped also
    /// replays the first-kill effects, and EventOver restores the detached head and hand and
    /// removes the scene pieces.
    /// </summary>
    public override void SaveManager_Load(string arg)
    {
        if (arg == "GlassBroken")
        {
            GroceryGlass.instance.ReloadGlassBreak();
        }
        else if (arg == "CoinDropped")
        {
            GroceryGlass.instance.ReloadGlassBreak();
            if (coin != null)
                StartCoroutine(DropCoin());
            // Set so Update does not repeat the first-kill effects when the next slug dies.
            killedASlug = true;
            corpseAnim.Play("Bump");
            drippingAcid.SetActive(true);

            if(drippingAcidDP != null)
            {
                drippingAcidDP.SetActive(true);
            }
        }
        else if (arg == "EventOver")
        {
            GroceryGlass.instance.ReloadGlassBreak();
            head.SetActive(false);

            if (handSpawn != null)
            {
                headSpawn.SetActive(true);
                headParticle.SetActive(true);
            }

            hand.SetActive(false);

            if (handSpawn != null)
            {
                handSpawn.SetActive(true);
                handParticle.SetActive(true);
            }

            Destroy(corpsePoint);
            Destroy(corpseAnim.gameObject);
            Destroy(slug);
            Destroy(gameObject);
        }
    }
}
