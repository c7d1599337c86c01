/*
 * Shows a frame-rate readout near the lower left, refreshed every fifth frame.
 */
using UnityEngine;


public class FPSCounter : MonoBehaviour {
    private int tickNumber = 0;
    private float fps = 0f;

    void Update()
    {
        ++this.tickNumber;
        if (this.tickNumber == 5)
        {
            this.tickNumber = 0;
            // Uses only this one frame's time, not an average: a 0.02 s frame shows 50.
            this.fps = 1f / Time.deltaTime;
        }
    }

    void OnGUI()
    {
        GUI.skin = GlobalGUI.hudSkin;
        GUI.Label(new Rect(50, Screen.height * 0.8f, Screen.width * 0.2f, Screen.height * 0.1f), "fps: " + fps.ToString(), "25Left");
    }

}
