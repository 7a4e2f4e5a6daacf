// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement), which no registry
// serves. Only the members the game's scripts and the example call; the host (example, tests)
// plays the engine: it sets Time and Input, and calls the lifecycle methods with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        protected virtual bool IsDestroyed { get { return destroyed; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsDestroyed, bNull = (object)b == null || b.IsDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// Unity delays destroying an object until the end of the current frame; in this stub it
        /// happens at once, so the object compares equal to null straight away.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject.live.Remove(obj as GameObject);
        }

        /// <summary>
        /// Only a GameObject is accepted here, whereas Unity also takes a component and keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.live.SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // The Transform is not added to components, so GetComponent<Transform> gives null in
            // this stub, unlike Unity, where every GameObject holds its Transform as a component.
            transform = new Transform { gameObject = this };
            live.Add(this);
        }

        // Creates and attaches only: the host calls Awake, OnEnable and Start. A component with no
        // parameterless constructor is made without one, as the engine makes scene components.
        public T AddComponent<T>() where T : Component
        {
            // Unity runs Awake and OnEnable inside AddComponent.
            T component = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? (T)Activator.CreateInstance(typeof(T), true)
                : (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the named method, public or not, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no component has does nothing in this stub; Unity's SendMessage by
            // default logs an error when no receiver is found.
            foreach (Component component in components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        protected override bool IsDestroyed { get { return base.IsDestroyed || gameObject == null; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class Collider : Component { }
    public class Rigidbody2D : Component { }
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class Camera : Behaviour
    {
        // One world unit a pixel, from the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + position;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 right
        {
            get { return Rotate(new Vector3(1, 0, 0), rotation.z); }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Rotate(point - position, -rotation.z);
        }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)), v.z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    // Holds the z rotation alone, as a 2D game turns only about z.
    public struct Quaternion
    {
        internal float z;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { z = z };
        }

        public Vector3 eulerAngles { get { return new Vector3(0, 0, z); } }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    // Set by the host each frame.
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode { Return, Escape }

    // The player's input, set by the host: buttonsDown holds buttons pressed this frame only.
    public static class Input
    {
        public static readonly HashSet<string> buttonsHeld = new HashSet<string>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
        public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

        public static float GetAxisRaw(string axisName)
        {
            float value;
            // An axis that was never set reads 0 in this stub, whereas Unity throws for an axis
            // that is not defined in its input settings.
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        // The loaded scene becomes the active one; objects of the scene left are destroyed, unless
        // kept by DontDestroyOnLoad.
        public static void LoadScene(string sceneName)
        {
            // The switch happens at once in this stub; Unity finishes a LoadScene call on the next
            // frame.
            active = new Scene { name = sceneName };
            foreach (GameObject gameObject in GameObject.live.Where(g => !g.keptOnLoad).ToList())
                Object.Destroy(gameObject);
        }
    }
}
