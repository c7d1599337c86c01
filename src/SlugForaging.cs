/*
 * Runs a slug through a repeating forage loop. It crawls from its spawn point to a ground point
 * and then to an eat point, tints itself while eating for six seconds, crawls back, waits five
 * seconds and starts again. Update moves an integer state through these steps each frame and posts
 * audio events and positions to AudioWrapper. The flashlight methods turn the sizzle on and off,
 * and Update also turns it off once the flashlight collider is inactive. BlasterHit sends the slug
 * back to spawn, into the wait step. Start must run first, because it caches the material that the
 * tint code writes to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SlugForaging : MonoBehaviour
{
    public Animation anim;
    public Transform slug;
    public Transform spawnPoint;
    public Transform groundPoint;
    public Transform eatPoint;
    /// <summary>
    /// The steps are 0 reset at spawn, 1 crawl to ground, 2 crawl to eat point, 3 eating, 4 back to
    /// ground, 5 back to spawn and 6 wait.
    /// </summary>
    int state;
    /// <summary>
    /// Set from Time.time when eating or waiting starts, and read by states 3 and 6.
    /// </summary>
    float genericTimer;
    /// <summary>
    /// When false, the tint follows BrokenPipe, and when true it follows BottomFeedMushroom.
    /// </summary>
    public bool bottom;

    public Renderer ren;
    public Material myMat;

    Color yellow = new Color(0.85f, 0.85f, 0.30f);
    Color purple = new Color(0.545f, 0.313f, 0.933f);

    bool burning;
    public ParticleSystem sizzleParticle;

    public GameObject deathParticle;
    public GameObject flashlightCollider;

    void Start()
    {
        // Reading Renderer.material gives this renderer its own material instance, so the tint
        // changes only this slug.
        myMat = ren.material;
        AudioWrapper.PostEvent("Slug_Idle", slug.gameObject);
    }

    IEnumerator ActivateForagingSlug()
    {
        yield return new WaitForSeconds(Random.Range(0.0f, 10.0f));
        enabled = true;
    }

    void Update()
    {
        switch (state)
        {
            case 0:
                // Teleports the slug back to spawn and clears any tint left from the last meal.
                slug.position = spawnPoint.position;
                anim.CrossFade("Crawl");
                ResetColor();
                state = 1;
                AudioWrapper.PostEvent("Slug_Crawl", slug.gameObject);
                break;
            case 1:
                // The slug moves at 1.5 units per second. MoveTowards returns the target exactly
                // once it is within one step, so the exact equality test below does succeed.
                slug.position = Vector3.MoveTowards(slug.position, groundPoint.position, Time.deltaTime * 1.5f);
                AudioWrapper.UpdateObjectPosition(slug.gameObject, slug);
                if (slug.position == groundPoint.position)
                {
                    state = 2;
                }
                break;
            case 2:
                slug.position = Vector3.MoveTowards(slug.position, eatPoint.position, Time.deltaTime * 1.5f);
                AudioWrapper.UpdateObjectPosition(slug.gameObject, slug);
                if (slug.position == eatPoint.position)
                {
                    AudioWrapper.PostEvent("Slug_Idle", slug.gameObject);
                    AudioWrapper.PostEvent("Slug_StartEating", slug.gameObject);
                    // A top slug tints only when the pipe is not Normal. Any pipe state other than
                    // Yellow or Purple leaves it white.
                    if (!bottom && BrokenPipe.instance.state != BrokenPipe.State.Normal)
                    {
                        if (BrokenPipe.instance.state == BrokenPipe.State.Yellow)
                        {
                            StartCoroutine(CrossFadeColor("Yellow"));
                        }
                        if (BrokenPipe.instance.state == BrokenPipe.State.Purple)
                        {
                            StartCoroutine(CrossFadeColor("Purple"));
                        }
                    }
                    else if (bottom && BottomFeedMushroom.instance.tinted)
                    {
                        if (!BottomFeedMushroom.instance.purple)
                        {
                            StartCoroutine(CrossFadeColor("Yellow"));
                        }
                        else
                        {
                            StartCoroutine(CrossFadeColor("Purple"));
                        }
                    }
                    // For example, if eating starts at time 20, state 3 moves on at the first
                    // frame after time 26.
                    genericTimer = Time.time;
                    state = 3;
                    anim.CrossFade("Idle");
                }
                break;
            case 3:
                if (genericTimer + 6.0f < Time.time)
                {
                    state = 4;
                    anim.CrossFade("Crawl");
                    AudioWrapper.PostEvent("Slug_StopEating", slug.gameObject);
                    AudioWrapper.PostEvent("Slug_Crawl", slug.gameObject);
                }
                break;
            case 4:
                slug.position = Vector3.MoveTowards(slug.position, groundPoint.position, Time.deltaTime * 1.5f);
                AudioWrapper.UpdateObjectPosition(slug.gameObject, slug);
                if (slug.position == groundPoint.position)
                {
                    state = 5;
                }
                break;
            case 5:
                slug.position = Vector3.MoveTowards(slug.position, spawnPoint.position, Time.deltaTime * 1.5f);
                AudioWrapper.UpdateObjectPosition(slug.gameObject, slug);
                if (slug.position == spawnPoint.position)
                {
                    genericTimer = Time.time;
                    AudioWrapper.PostEvent("Slug_Idle", slug.gameObject);
                    state = 6;
                }
                break;
            case 6:
                if (genericTimer + 5.0f < Time.time)
                {
                    state = 0;
                }
                break;
        }

        // Checked every frame, whatever the state, so the sizzle stops if the flashlight is
        // disabled while burning.
        if (burning && !flashlightCollider.activeInHierarchy)
        {
            FlashLightSwitchedOff();
        }
    }

    void ResetColor()
    {
        myMat.SetColor("_Tint", Color.white);
    }

    /// <summary>
    /// The fade takes about one second, because lTime rises by deltaTime until it lands exactly on
    /// 1.0. Any string other than "Purple" fades to yellow.
    /// </summary>
    IEnumerator CrossFadeColor(string color)
    {
        float lTime = 0.0f;

        Color lerpColor = Color.white;

        if (color == "Purple")
        {
            while (lTime != 1.0f)
            {
                lTime = Mathf.MoveTowards(lTime, 1.0f, Time.deltaTime);
                lerpColor = Color.Lerp(Color.white, purple, lTime);
                myMat.SetColor("_Tint", lerpColor);
                yield return null;
            }
        }
        else
        {
            while (lTime != 1.0f)
            {
                lTime = Mathf.MoveTowards(lTime, 1.0f, Time.deltaTime);
                lerpColor = Color.Lerp(Color.white, yellow, lTime);
                myMat.SetColor("_Tint", lerpColor);
                yield return null;
            }
        }
    }

    void FlashLightFocus()
    {
        // The guard keeps repeated focus calls from posting the sound again.
        if (!burning)
        {
            AudioWrapper.PostEvent("Slug_FlashlightOn", slug.gameObject);
            sizzleParticle.emissionRate = 30.0f;
            burning = true;
        }
    }

    void FlashLightUnFocus()
    {
        AudioWrapper.PostEvent("Slug_FlashlightOff", slug.gameObject);
        burning = false;
        sizzleParticle.emissionRate = 0.0f;
    }

    void FlashLightSwitchedOff()
    {
        AudioWrapper.PostEvent("Slug_FlashlightOff", slug.gameObject);
        burning = false;
        sizzleParticle.emissionRate = 0.0f;
    }

    void BlasterHit(float[] data)
    {
        FlashLightSwitchedOff();
        // Spawns the death effect where the sizzle particles are.
        Instantiate(deathParticle, sizzleParticle.transform.position, Quaternion.identity);
        AudioWrapper.PostEvent("Slug_Explode", slug.gameObject);
        slug.position = spawnPoint.position;
        genericTimer = Time.time;
        // Skips straight to the wait step, so the slug starts a new cycle through state 0 about
        // five seconds later.
        state = 6;
    }
}
