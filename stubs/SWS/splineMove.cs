// Store-asset stand-in, not the real waypoint mover: after StartMove, and while enabled, the object
// moves along its waypoints at speed (units per second), facing where it goes, looping.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float speed;
        public Transform[] waypoints;
        bool moving;
        int next;

        public void StartMove() { moving = true; }

        void Update()
        {
            if (!moving || waypoints.Length == 0) return;
            transform.LookAt(waypoints[next].position);
            transform.position = Vector3.MoveTowards(transform.position, waypoints[next].position, speed * Time.deltaTime);
            if (transform.position == waypoints[next].position) next = (next + 1) % waypoints.Length;
        }
    }
}
