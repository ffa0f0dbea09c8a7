// Stand-in for the Unity engine: MonoBehaviour and its coroutines. Engine.Step calls Awake, OnEnable,
// Start and Update, and resumes the coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Next())
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double wakeTime;

        /// <summary>
        /// Runs to the next yield, then waits a frame, or the seconds of a WaitForSeconds in scaled
        /// time. False when the routine has ended.
        /// </summary>
        internal bool Next()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            frame = Engine.frame;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            wakeTime = Engine.time + (wait == null ? 0 : wait.seconds) - 1e-6;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
