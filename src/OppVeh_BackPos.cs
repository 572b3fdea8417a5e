using UnityEngine;

public class OppVeh_BackPos : MonoBehaviour {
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
        // The rotation turns the short way, so going from 350 to 10 crosses 0.
        transform.localRotation = Quaternion.RotateTowards(this.transform.localRotation, Quaternion.Euler(startRot), speed*2);
	}
}
