using UnityEngine;
using System.Collections;

/// <summary>
/// The camera rig that follows the player, keeping the offset it has from the player at the start.
/// Camera triggers lock it to a point on some axes, robots frame a fight with it, elevator rides
/// carry it between two points, and cut-scenes change its speed or snap it to where it is heading.
/// Samus detaches it in Awake, so it moves on its own.
/// </summary>
public class PlayerCameraController : MonoBehaviour
{
    public static PlayerCameraController instance;

    /// <summary>
    /// Share of the way to the target covered per second; SetSpeed overrides it.
    /// </summary>
    public float followSpeed = 5f;
    /// <summary>
    /// Share of the usual distance from the player that a close-up keeps.
    /// </summary>
    public float closeUpDistance = 0.6f;
    /// <summary>
    /// In a fight the camera backs off by this much of the x gap between player and enemy.
    /// </summary>
    public float combatDistance = 0.5f;
    public bool closeUp;
    /// <summary>
    /// Set by LockCamera and cleared by UnlockCamera.
    /// </summary>
    public bool locked;
    public bool combatCam;
    public bool elevatorAction;

    private Transform player;
    private Vector3 offset;
    private bool manualSpeed;
    private float speed;
    private Vector3 lockPoint;
    private bool lockX, lockY, lockZ;
    private Transform enemy;
    private Vector3 elevatorTop, elevatorBottom, playerTop, playerBottom;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        player = Samus.instance.transform;
        offset = transform.position - player.position;
    }

    void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, TargetPosition(), Time.deltaTime * (manualSpeed ? speed : followSpeed));
    }

    /// <summary>
    /// Where the camera is heading this frame: behind the player, between player and enemy in a
    /// fight, or along the elevator's camera points; locked axes are then held at the lock point.
    /// </summary>
    Vector3 TargetPosition()
    {
        Vector3 p = player.position + offset;
        if (closeUp)
        {
            p.z = player.position.z + offset.z * closeUpDistance;
        }

        if (elevatorAction)
        {
            p = Vector3.Lerp(elevatorBottom, elevatorTop, Mathf.InverseLerp(playerBottom.y, playerTop.y, player.position.y));
        }
        else if (combatCam && enemy)
        {
            Vector3 middle = (player.position + enemy.position) * 0.5f;
            p.x = middle.x + offset.x;
            p.y = middle.y + offset.y;
            p.z -= Mathf.Abs(enemy.position.x - player.position.x) * combatDistance;
        }

        if (locked)
        {
            if (lockX) p.x = lockPoint.x;
            if (lockY) p.y = lockPoint.y;
            if (lockZ) p.z = lockPoint.z;
        }
        return p;
    }

    /// <summary>
    /// Jumps to the target at once, for cuts made while the screen is faded or the view changes.
    /// </summary>
    public void SnapToTarget()
    {
        transform.position = TargetPosition();
    }

    public void SetSpeed(float s)
    {
        manualSpeed = true;
        speed = s;
    }

    public void RemoveManualSpeed()
    {
        manualSpeed = false;
    }

    public void EnableCombatCamera(Transform e)
    {
        enemy = e;
        combatCam = true;
    }

    public void DisableCombatCamera()
    {
        enemy = null;
        combatCam = false;
    }

    /// <summary>
    /// Leaves a close-up after delay seconds.
    /// </summary>
    public void ZoomOutAfterDelay(float delay)
    {
        StartCoroutine(ZoomOut(delay));
    }

    IEnumerator ZoomOut(float delay)
    {
        yield return new WaitForSeconds(delay);
        closeUp = false;
    }

    /// <summary>
    /// While the player rides between playerBottom and playerTop, the camera moves between bottom and
    /// top in step with the player's height.
    /// </summary>
    public void ActivateElevatorAction(Vector3 top, Vector3 bottom, Vector3 pTop, Vector3 pBottom)
    {
        elevatorTop = top;
        elevatorBottom = bottom;
        playerTop = pTop;
        playerBottom = pBottom;
        elevatorAction = true;
    }

    public void DisableElevatorAction()
    {
        elevatorAction = false;
    }

    /// <summary>
    /// Holds the camera at point on the chosen axes; the others keep following the player.
    /// </summary>
    public void LockCamera(Vector3 point, bool x, bool y, bool z)
    {
        lockPoint = point;
        lockX = x;
        lockY = y;
        lockZ = z;
        locked = true;
    }

    public void UnlockCamera()
    {
        locked = false;
    }
}
