/*
 * Turns this object every frame to face the assigned target, but only while one is set.
 */
using UnityEngine;

public class ArrowAnim : MonoBehaviour {
    public Transform location;

    void Update() {
        if (location != null) {
            transform.LookAt(location.position);
        }
    }
	public void setLocation(Transform loc)
    {
        location = loc;
    }
}
