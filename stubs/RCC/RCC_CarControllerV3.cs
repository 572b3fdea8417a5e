// Store-asset stand-in, not the real car controller: an engine switch, and while the engine runs
// the car moves forward along its heading at speed (km/h). The host is the driver: it sets speed.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public bool engineRunning;

    public void StartEngine() { engineRunning = true; }
    public void KillEngine() { engineRunning = false; }

    /// <summary>Sets the car upright on its heading and stops it.</summary>
    public void Reset_Car_Custom()
    {
        transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));
        speed = 0f;
    }

    void Update()
    {
        if (engineRunning)
            transform.position = transform.position + transform.TransformDirection(Vector3.forward) * (speed / 3.6f * Time.deltaTime);
    }
}
