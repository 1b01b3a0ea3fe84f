// Stand-in for the waypoint mover package: between StartMove and Stop its object moves through its
// waypoints at its speed.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float speed = 1;
        private bool moving;
        private int next;

        public void StartMove()
        {
            moving = true;
        }

        public void Stop()
        {
            moving = false;
        }

        void Update()
        {
            if (moving && next < waypoints.Length)
            {
                transform.position = Vector3.MoveTowards(transform.position, waypoints[next], speed * Time.deltaTime);
                if ((transform.position - waypoints[next]).magnitude < 0.001f)
                {
                    next++;
                }
            }
        }
    }
}
