// A plain stand-in for the Unity engine, which can't be had here: only what the game's scripts call,
// plus the frame that the engine runs (Engine), which the host (example/) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0 ? (1 / magnitude) * this : this;
        public static float Distance(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(float f, Vector2 v) => new Vector2(f * v.x, f * v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(float f, Vector3 v) => new Vector3(f * v.x, f * v.y, f * v.z);
    }

    public struct Quaternion { public static Quaternion identity; }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float value => (float)random.NextDouble();
    }

    public static class Time { public static float deltaTime, timeScale = 1; }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// GetAxis gives back whatever value is stored, e.g. -2, with no clamping or smoothing,
        /// unlike Unity, where keyboard and joystick axes stay within -1 and 1.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool anyKey => axes.Values.Any(v => v != 0);
    }

    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be instantiated here (anything else reaches Clone as null and
            // throws), and children are not copied, unlike Unity.
            var o = Clone(original as GameObject);
            o.transform.position = position;
            return o as T;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var o = Clone(original as GameObject);
            o.transform.p = parent;
            return o as T;
        }

        static GameObject Clone(GameObject original)
        {
            var o = new GameObject(original.name + "(Clone)") { tag = original.tag };
            o.transform.localPosition = original.transform.localPosition;
            o.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, f.GetValue(c));
                copy.gameObject = o;
                o.components.Add(copy);
            }
            return o;
        }

        /// <summary>
        /// Destroy takes only GameObjects here; a component throws an InvalidCastException, unlike
        /// Unity, which removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
        public static void DestroyImmediate(Object obj) => Engine.Remove((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.tag == tag).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform p;
        public Vector3 localPosition, localScale = Vector3.one;

        public Vector3 position
        {
            get => p == null ? localPosition : p.position + localPosition;
            set => localPosition = p == null ? value : value - p.position;
        }

        public Transform parent
        {
            get => p;
            set { var world = position; p = value; position = world; }
        }
    }

    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { internal bool started; }
    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class Sprite : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; }

    /// <summary>
    /// Bodies here get no gravity or drag, and a force changes velocity as if the mass were 1,
    /// unlike Unity, where a default Rigidbody2D falls under gravity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;
        public void AddForce(Vector2 f) => force += f;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // The engine's loop, which the host drives: the live scene, the frames and the scene loads.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? next;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Load(int buildIndex)
        {
            scene.Clear();
            doomed.Clear();
            touching.Clear();
            SceneManagement.SceneManager.scenes[buildIndex]();
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var s in scripts.Where(s => s.enabled && !s.started))
            {
                s.started = true;
                Send(s, "Start");
            }
            foreach (var s in scripts.Where(s => s.enabled && s.started && scene.Contains(s.gameObject)))
                Send(s, "Update");

            foreach (var r in scene.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            {
                r.velocity += Time.deltaTime * r.force;
                r.force = default;
                r.transform.position += (Vector3)(Time.deltaTime * r.velocity);
            }

            var colliders = scene.SelectMany(o => o.components.OfType<CircleCollider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    var reach = a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x;
                    // Any two circle colliders that overlap get OnTriggerEnter2D, with no
                    // Rigidbody2D or trigger flag needed and no exit or stay messages, unlike
                    // Unity.
                    if (a.gameObject == b.gameObject || Vector2.Distance(a.transform.position, b.transform.position) >= reach)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, "OnTriggerEnter2D", b);
                    foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, "OnTriggerEnter2D", a);
                }
            touching = now;

            doomed.ForEach(Remove);
            doomed.Clear();
            if (next is int index)
            {
                next = null;
                Load(index);
            }
        }

        internal static void Remove(GameObject o)
        {
            scene.Remove(o);
            foreach (var child in scene.Where(c => c.transform.p == o.transform).ToList())
                Remove(child);
        }

        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;
    }
}
