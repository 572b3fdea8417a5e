using UnityEngine;

public partial class OppVeh_BackPos : MonoBehaviour {
    public float speedBack = 10.0f;
    Vector3 startPos, startRot;
	// Use this for initialization
	void Start () {
        startPos = transform.localPosition;
        startRot = transform.localRotation.eulerAngles;
    }
	
	// Update is called once per frame
	void Update () {
        float speed = speedBack * Time.deltaTime;
        // Eases back to the start pose at speedBack units per second, with rotation at twice that
        // in degrees per second.
        transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, startPos, speed);
        // Euler angles move per component, so going from 350 to 10 passes down through 180 instead
        // of across 0.
        transform.localRotation = Quaternion.Euler(Vector3.MoveTowards(this.transform.localRotation.eulerAngles, startRot, speed*2));
	}
}
