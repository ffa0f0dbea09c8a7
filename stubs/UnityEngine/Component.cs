// Stand-in for the Unity engine: UnityEngine.Component.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform;
        internal bool awoken, enabledCalled, started;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }
}
