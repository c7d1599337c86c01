/*
 * Draws a fixed build-warning label at the screen's top left on every GUI pass.
 */
using UnityEngine;

public class AlphaDebug : MonoBehaviour {
    void OnGUI()
    {
        GUI.skin = GlobalGUI.hudSkin;
        GUI.Label(new Rect(10,10, 500, 50), "BETA - This build contains unfinished art and design. DO NOT DISTRIBUTE.", "12LeftGrey");
    }
}
