// Stand-in for the Unity engine: UnityEngine.Object, with Unity's null checks, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return a ? ReferenceEquals(a, b) : !b;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Copies a GameObject and its components into play. Fields that point into the original
        /// point into the copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Unlike Unity, only a GameObject can be copied, and every field is carried over, not
            // just serialized ones.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            Dictionary<object, object> map = new Dictionary<object, object> { [source] = copy, [source.transform] = copy.transform };
            foreach (Component component in source.components)
            {
                if (component != source.transform)
                {
                    map[component] = copy.AddComponent(component.GetType());
                }
            }
            foreach (Component component in source.components)
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        field.SetValue(map[component], value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Unlike Unity, destruction happens at once rather than after the frame, and only a
        /// GameObject is accepted.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.destroyed = true;
            gameObject.components.ForEach(component => component.destroyed = true);
            Engine.objects.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }
}
