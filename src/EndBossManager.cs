/*
 * Empty MonoBehaviour; its Start and Update bodies do nothing.
 */
using UnityEngine;

public class EndBossManager : MonoBehaviour
{

    public EndBossManager() {
    }

    private void Start() {
    }

    private void Update() {
    }
}
