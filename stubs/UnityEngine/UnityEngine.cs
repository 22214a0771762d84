// A plain stand-in for the Unity engine: only the members that the scripts in src/ and the example call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        private bool destroyed;

        // False for null or destroyed objects, as `if (obj)` is in Unity.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(GameObject obj)
        {
            obj.destroyed = true;
            // The object leaves the scene at once here, while Unity destroys it only after the
            // current frame's updates.
            Engine.Scene.Remove(obj);
        }

        // Puts a copy of the prefab into the scene; its components keep the prefab's field values.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.components.ForEach(c => c.SendMessage("Awake"));
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Calls the named method, private or not, on this component, where it has one.
        public void SendMessage(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        // A new GameObject is in the scene; a prefab is one that the host takes out of Engine.Scene.
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.Scene.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.SendMessage("Awake");
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, while Unity throws.
            return Engine.Scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public void Rotate(Vector3 eulers)
        {
            // Only z is turned here, while Unity's Rotate turns about all three axes. The % also
            // keeps the sign, so turning back past 0 gives a negative angle, where Unity's
            // eulerAngles stay from 0 to 360.
            rotation = Quaternion.Euler(0, 0, (rotation.eulerAngles.z + eulers.z) % 360);
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    // The engine's loop, which the host drives: one call runs one frame of the scene.
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new List<GameObject>();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var behaviours = Scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.SendMessage("Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject && b.gameObject.activeSelf))
            {
                behaviour.SendMessage("Update");
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 forward => new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Holds its angles; the scripts turn objects about z alone.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float a;
    }

    public static class Mathf
    {
        /// <summary>
        /// System.Math.Clamp throws when min is above max, which Unity's Mathf.Clamp does not.
        /// </summary>
        public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    // Kept in memory for the process's life.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }
}
