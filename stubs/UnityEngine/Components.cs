// Stand-in for the Unity engine: the plain components, the UI and HideInInspector.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Component
    {
        /// <summary>
        /// The active object tagged MainCamera that has a Camera.
        /// </summary>
        public static Camera main
        {
            get { return Engine.objects.Find(camera => camera.tag == "MainCamera" && camera.activeInHierarchy && camera.GetComponent<Camera>())?.GetComponent<Camera>(); }
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.GetValueOrDefault(name);
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        /// <summary>
        /// Play only sets isPlaying, which then stays true; Unity plays sound and clears the flag
        /// when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Sprite : Object
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Slider : Component
    {
        /// <summary>
        /// What the slider's change event is wired to.
        /// </summary>
        public Action<float> onValueChanged;
        float current;

        public float value
        {
            get { return current; }
            // Unity clamps the value to the slider's range and fires only on a change; this stores
            // any value and fires on every set.
            set
            {
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}
