using UnityEngine;

/// <summary>
/// Shakes the camera it sits on around its resting local place, under the rig that follows the
/// player. A new shake restarts the time and amount of the one running.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;

    private Vector3 restPosition;
    private float shakeTime;
    private float shakeAmount;

    void Awake()
    {
        instance = this;
        restPosition = transform.localPosition;
    }

    /// <summary>
    /// Shakes for time seconds by up to amount units on x and y.
    /// </summary>
    public void Shake(float time, float amount)
    {
        shakeTime = time;
        shakeAmount = amount;
    }

    void Update()
    {
        if (shakeTime > 0f)
        {
            shakeTime -= Time.deltaTime;
            if (shakeTime > 0f)
            {
                transform.localPosition = restPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * shakeAmount;
            }
            else
            {
                transform.localPosition = restPosition;
            }
        }
    }
}
