// Stand-in for the Unity engine: UnityEngine.Transform. It keeps the world pose; local values are
// offsets from the parent's, whose rotation is not applied.
using System;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public Vector3 localPosition
        {
            get { return parent ? position - parent.position : position; }
            set { position = parent ? parent.position + value : value; }
        }

        public Vector3 localEulerAngles
        {
            get { return parent ? eulerAngles - parent.eulerAngles : eulerAngles; }
            set { eulerAngles = parent ? parent.eulerAngles + value : value; }
        }

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>
        /// Turns the forward (z) axis to the point: pitch about x, then yaw about y, in degrees.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            eulerAngles = new Vector3(Degrees(-Math.Atan2(direction.y, Math.Sqrt(direction.x * direction.x + direction.z * direction.z))), Degrees(Math.Atan2(direction.x, direction.z)), 0);
        }

        static float Degrees(double radians)
        {
            return (float)((radians * 180 / Math.PI + 360) % 360);
        }
    }
}
