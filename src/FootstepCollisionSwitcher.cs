using UnityEngine;

/// <summary>
/// Holds the footstep surfaces. Samus.OnControllerColliderHit picks one from the name of the ground
/// collider touched (COLLISION_GRASS, ...) and sends the matching "Surface" switch.
/// </summary>
public class FootstepCollisionSwitcher : MonoBehaviour
{
    public enum FootstepCollisionType
    {
        Grass,
        Dirt,
        Cement,
        CementWet,
        Metal,
        Carpet,
        WetMoss,
        WaterShallow,
        WaterDeep
    }
}
