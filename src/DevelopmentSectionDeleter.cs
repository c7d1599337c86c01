/*
 * On start, destroys every object listed in objs, then activates every object listed in
 * enableObjs.
 */
using UnityEngine;

public class DevelopmentSectionDeleter : MonoBehaviour {
    public GameObject[] objs;
    public GameObject[] enableObjs;

    void Start()
    {
        foreach (GameObject o in objs)
        {
            Destroy(o);
        }

        foreach (GameObject o in enableObjs)
        {
            o.SetActive(true);
        }
    }
}
