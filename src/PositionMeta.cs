/*
 * Stores Inspector-assigned Transforms for humvee and helicopter start and end positions and
 * per-route cover and alert points; Start and Update do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PositionMeta : MonoBehaviour
{
    /// <summary>
    /// Serializable lets Unity show and save each entry of coverAndAlertPoints in the Inspector.
    /// </summary>
    [System.Serializable]
    public class CoverAndAlertPoints
    {
        public Transform startPoint;
        public Transform endPoint;
        public List<Transform> coverPoints;
        public List<Transform> alertPoints;
    }

    public Transform[] humveeStartPoint;
    public Transform[] humveeEndPoints;

    public Transform[] heliStartPoint;
    public Transform[] HeliEndPoint;

    public List<CoverAndAlertPoints> coverAndAlertPoints;

    void Start()
    {
    }

    void Update()
    {
    }
}
