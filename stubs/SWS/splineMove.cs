// Stand-in for the SWS waypoint asset's splineMove: moves its object through the path's waypoints in
// straight lines at speed units a second, and stops at the last.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed;
        int waypoint;

        void Update()
        {
            if (pathContainer && waypoint < pathContainer.waypoints.Length)
            {
                Vector3 target = pathContainer.waypoints[waypoint].position;
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
                if (transform.position == target)
                {
                    waypoint++;
                }
            }
        }
    }
}
