/*
 * Static global settings with their defaults, read and written without any instance.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public static string version = "1.01";

    public static bool toggleCrouch = false;
    public static bool toggleAim = false;
    public static bool easyMode = true;
    public static float brightness = 1;
    public static bool audioOnGamepad = false;
}
