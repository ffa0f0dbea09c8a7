// Stand-in for the SWS waypoint asset's PathManager: the waypoints of one path.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }
}
