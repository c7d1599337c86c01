/*
 * One of the boss room's shootable generators. EndBossNIS opens and closes it with EnableMe and
 * DisableMe. A blaster hit reports to EndBossNIS.GeneratorDestroyed, marks the generator destroyed
 * and flashes its materials dark.
 */
using System.Collections;
using UnityEngine;

public class KillRoomGenerator : MonoBehaviour {
    public GameObject destroyParticle;

    public Renderer rend;

    public EndBossNIS mainScript;

    public bool destroyed;

    public Renderer cords;

    public void EnableMe() {
        // A destroyed generator stays dark and gets no collider back on later rounds.
        if ( destroyed == false ) {
            if (collider)
            {
                collider.enabled = true;

            }
            rend.material.SetFloat("_Modulator", 0.5f);
            if (cords) {
                cords.material.SetFloat("_Modulator", 0.5f);
            }
        }
    }

    public void DisableMe() {
        if (collider)
        {
            collider.enabled = false;

        }
        rend.material.SetFloat("_Modulator", 0f);
        if (cords) {
            cords.material.SetFloat("_Modulator", 0f);
        }
    }

    private void BlasterHit() {
        AudioWrapper.PostEvent("E2_Boss_GeneratorDestroyed", this.gameObject);
        mainScript.GeneratorDestroyed();
        destroyed = true;
        // The collider is destroyed rather than disabled, so later EnableMe or DisableMe calls
        // find none.
        Destroy(collider);
        StartCoroutine(FlashMaterialDeath(cords.material));
        StartCoroutine(FlashMaterialDeath(rend.material));
        if ( destroyParticle ) {
            destroyParticle.SetActive(true);
        }
    }

    /// <summary>
    /// Alternates between 0 and 0.3 three times over 0.45 seconds and ends at 0, leaving the
    /// material dark.
    /// </summary>
    private IEnumerator FlashMaterialDeath(Material mat) {
        mat.SetFloat("_Modulator", 0f);
        yield return new WaitForSeconds(0.1f);
        mat.SetFloat("_Modulator", 0.3f);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 0f);
        yield return new WaitForSeconds(0.1f);
        mat.SetFloat("_Modulator", 0.3f);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 0);
        yield return new WaitForSeconds(0.1f);
        mat.SetFloat("_Modulator", 0.3f);
        yield return new WaitForSeconds(0.05f);
        mat.SetFloat("_Modulator", 0f);
    }
}
