/*
 * Shows a fixed cannot-be-reasoned-with message when Used runs.
 */
using UnityEngine;

public class DroidTalkDP : MonoBehaviour {

    void Used() {
        OnScreenMessages.ShowText(Strings.itCantBeReasonedWith);
    }
}
