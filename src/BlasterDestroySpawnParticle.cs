/*
 * On BlasterHit, spawns particle at point's position and rotation, or here unrotated when point is
 * unset, then destroys this object.
 */
using UnityEngine;

public class BlasterDestroySpawnParticle : MonoBehaviour
{
public GameObject particle;
public Transform point;

void BlasterHit()
    {
    if(point==null)
        {
        Instantiate(particle, transform.position, Quaternion.identity);
        }
    else
        {
        Instantiate(particle, point.position, point.rotation);
        }

    Destroy(gameObject);
    }
}
