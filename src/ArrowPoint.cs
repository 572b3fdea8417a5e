using UnityEngine;

public class ArrowPoint : MonoBehaviour {
    public Transform point;

    // Update is called once per frame
    void Update() {
        // With no target set, the current rotation is kept.
        if (point != null) {
            transform.LookAt(point.position);
        }
    }

    public void pointAt(Transform cPoint) {
        point = cPoint;
    }
}
