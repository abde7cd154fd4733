// Stand-in for the Unity engine: the loaded scene and the player loop that Unity runs over it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // The loaded scene: every GameObject made since it was last cleared.
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<(double at, IEnumerator routine)> waiting = new List<(double, IEnumerator)>();
        static double scaledTime;

        // One frame of the given length: Start once, then Update, for each active and enabled
        // MonoBehaviour; then the coroutines whose wait has passed in scaled time.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            scaledTime += Time.deltaTime;
            var behaviours = ActiveComponents().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (started.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            foreach (var coroutine in waiting.Where(c => c.at <= scaledTime).ToList())
            {
                waiting.Remove(coroutine);
                Resume(coroutine.routine);
            }
            Input.held.Clear();
        }

        // Unloads the scene, so that a new one loads; PlayerPrefs and static fields stay.
        public static void Clear()
        {
            objects.Clear();
            started.Clear();
            waiting.Clear();
        }

        // The components of the scene's active objects.
        internal static IEnumerable<Component> ActiveComponents()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);
        }

        // Runs a coroutine to its next yield and has it wait for the seconds it yields.
        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Anything but WaitForSeconds waits no time. If started in Update, it resumes this
                // same frame, where Unity waits for the next.
                waiting.Add((scaledTime + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
            }
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
