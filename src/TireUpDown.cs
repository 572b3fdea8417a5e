/*
 * Rotates this object to -90 degrees on Z when any VehicalFunctionality reports that its downward
 * ray is hitting, and back to zero when it stops. The tweens use tireUpSpeed and tireDownSpeed.
 */
using UnityEngine;

public class TireUpDown : MonoBehaviour
{
    public float tireUpSpeed = 0.1f;
    public float tireDownSpeed = 0.1f;

    Vector3 rotationAngle = Vector3.zero;
    Vector3 openAngle, closeAngle;

    void Start()
    {
        rotationAngle = transform.rotation.eulerAngles;
        openAngle = new Vector3(0f, 0f, -90f);
        closeAngle = Vector3.zero;
    }

    void OnEnable()
    {
        // The events are static, so unsubscribing in OnDisable stops disabled or destroyed objects
        // from receiving them.
        VehicalFunctionality.carCollide_Enter += tireFloat;
        VehicalFunctionality.carCollide_Exit += tireNormal;
    }

    void OnDisable()
    {
        VehicalFunctionality.carCollide_Enter -= tireFloat;
        VehicalFunctionality.carCollide_Exit -= tireNormal;
    }

    void tireFloat()
    {
        TweenRotation.Begin(gameObject, tireUpSpeed, Quaternion.Euler(openAngle));
    }

    void tireNormal()
    {
        TweenRotation.Begin(gameObject, tireDownSpeed, Quaternion.Euler(closeAngle));
    }
}
