/*
 * Lets the player shoot and cloak as soon as this object starts.
 */
using UnityEngine;

public class EnableWeaponControl : MonoBehaviour 
{
    void Start()
    {
        UserData.canShoot = true;
        UserData.canCloak = true;
    }
}
