// Stand-in for the Unity engine: the part of UnityEngine that the game's scripts call, and what
// the start needs to build a scene. No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // A component of an active object of the loaded scene, or null.
        public static Object FindObjectOfType(Type type)
        {
            return PlayerLoop.ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        // Made active in the loaded scene, with its Transform, as in Unity.
        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.objects.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            // Only the flag changes here, whereas Unity also runs OnEnable or OnDisable on the
            // object's scripts.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component calls neither Awake nor OnEnable.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing here, whereas Unity returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(routine);
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            // Unlike Unity, the old parent keeps this child in its list, and a null parent throws
            // instead of detaching the child.
            parent.children.Add(this);
        }

        public Transform FindChild(string name)
        {
            // Matches direct children by name only, whereas Unity's version also accepts a
            // slash-separated path.
            return children.Find(child => child.gameObject.name == name);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion { }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    // Left at 0 while nothing is frozen.
    public enum RigidbodyConstraints { FreezeAll = 1 }

    public class Canvas : Behaviour { }

    public struct Color
    {
        /// <summary>
        /// Only a name, where Unity uses four float channels, so two colours are equal only when
        /// built from the same property.
        /// </summary>
        readonly string name;

        Color(string name)
        {
            this.name = name;
        }

        public static Color green { get { return new Color("green"); } }
        public static Color yellow { get { return new Color("yellow"); } }
        public static Color red { get { return new Color("red"); } }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Mathf
    {
        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    // Kept in memory, for as long as the program runs.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        // The host's key press, held for the next frame.
        public static void Press(KeyCode key)
        {
            held.Add(key);
        }
    }

    // Records what the scripts ask for; the host acts on it.
    public static class Application
    {
        public static int loadedLevel;
        public static object levelAsked;
        public static bool quitAsked;

        public static void Quit()
        {
            quitAsked = true;
        }

        public static void LoadLevel(int index)
        {
            levelAsked = index;
        }

        public static void LoadLevel(string name)
        {
            levelAsked = name;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
