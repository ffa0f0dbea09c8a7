// Stand-in for the Unity engine: the player loop that the host drives, and Time. The host sets the
// build's scene list and a builder for each scene, then steps frames of frameLength.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> scenes = new List<string>();
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static float frameLength = 0.02f;
        public static string scene;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static int frame;
        internal static string nextScene;
        internal static AsyncOperation loading;
        static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

        public static void Step(float seconds)
        {
            for (int count = (int)Math.Round(seconds / frameLength); count > 0; count--)
            {
                Frame();
            }
        }

        static void Frame()
        {
            if (loading != null && loading.progress >= 1)
            {
                nextScene = scenes[loading.scene];
            }
            if (nextScene != null)
            {
                OpenScene(nextScene);
            }
            frame++;
            time += frameLength * Time.timeScale;
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
                {
                    // Unlike Unity, deactivation calls no OnDisable here; the scripts only get
                    // OnEnable again once the object is back in play.
                    if (!gameObject.activeInHierarchy)
                    {
                        behaviour.enabledCalled = false;
                        continue;
                    }
                    if (!behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        Call(behaviour, "Awake");
                    }
                    if (!behaviour.enabledCalled)
                    {
                        behaviour.enabledCalled = true;
                        Call(behaviour, "OnEnable");
                    }
                }
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(behaviour => behaviour.awoken && !behaviour.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(behaviour => behaviour.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner || frame > coroutine.frame && time >= coroutine.wakeTime && !coroutine.Next())
                {
                    coroutines.Remove(coroutine);
                }
            }
            foreach (Rigidbody body in Active<Rigidbody>())
            {
                foreach (Collider collider in Active<Collider>())
                {
                    GameObject other = collider.gameObject;
                    // Unlike Unity's physics, contact is any Collider object within 0.5 units of a
                    // Rigidbody's object, only the Rigidbody's scripts get OnCollisionEnter, and
                    // contacts is cleared only by Reset, so each pair fires once at most.
                    if (other != body.gameObject && body.gameObject.activeInHierarchy && (other.transform.position - body.transform.position).magnitude < 0.5f && contacts.Add((body.gameObject, other)))
                    {
                        foreach (MonoBehaviour behaviour in body.gameObject.GetComponents<MonoBehaviour>())
                        {
                            Call(behaviour, "OnCollisionEnter", new Collision { gameObject = other });
                        }
                    }
                }
            }
            if (loading != null)
            {
                loading.progress = Math.Min(1f, loading.progress + frameLength);
            }
        }

        static T[] Active<T>()
        {
            return objects.Where(gameObject => gameObject.activeInHierarchy).SelectMany(gameObject => gameObject.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Calls a script's message, such as Update, if it has one. As in Unity, an exception is
        /// logged and the frame goes on.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            try
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Debug.Log(exception.InnerException);
            }
        }

        /// <summary>
        /// Destroys the objects in play but for DontDestroyOnLoad ones, then calls the scene's builder.
        /// </summary>
        public static void OpenScene(string name)
        {
            objects.Where(gameObject => !gameObject.keep).ToList().ForEach(Object.Destroy);
            nextScene = null;
            loading = null;
            scene = name;
            builders[name]();
        }

        /// <summary>
        /// For the tests: no objects, empty PlayerPrefs, time at 0 and timeScale 1.
        /// </summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            coroutines.Clear();
            contacts.Clear();
            PlayerPrefs.DeleteAll();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            nextScene = null;
            loading = null;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static float deltaTime
        {
            // A fixed frameLength scaled by timeScale, 0.02 at timeScale 1, where Unity measures
            // each frame's real duration.
            get { return Engine.frameLength * timeScale; }
        }
    }
}
