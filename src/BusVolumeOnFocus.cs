/*
 * Calls bus.SetVolume with last argument 1 on gaining focus and 0 on losing it.
 */
using UnityEngine;

public class BusVolumeOnFocus : MonoBehaviour 
{
public Master_Audio_Bus_Bus bus;

void OnApplicationFocus(bool focusStatus)
    {
    if(focusStatus)
        {
        bus.SetVolume(0, 0.2f, 1);
        }
    else
        {
        bus.SetVolume(0, 0.2f, 0);
        }
    }
}
