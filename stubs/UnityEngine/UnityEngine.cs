// A stand-in for the Unity engine, not the engine: only the members that the scripts in src/ call,
// and Engine, the host's part, which plays one frame as the engine does. Nothing is drawn; an agent
// walks straight to its destination (no navigation mesh); a collider is an axis-aligned box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float factor) => new Vector3(a.x * factor, a.y * factor, a.z * factor);
        /// <summary>
        /// Exact comparison, unlike Unity, whose == treats vectors closer than about 1e-5 as equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 vector && vector == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public static class Mathf
    {
        public static float Abs(float value) => Math.Abs(value);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minimum, int maximum) => random.Next(minimum, maximum);
        /// <summary>
        /// The maximum is never returned here, unlike Unity, whose float Range includes it.
        /// </summary>
        public static float Range(float minimum, float maximum) => minimum + (float)random.NextDouble() * (maximum - minimum);
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Writes to standard output, where Unity writes to its log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine)
        {
            // Runs to the first yield at once, as Unity does; after that the routine resumes once
            // a frame whatever it yields, unlike Unity, which waits longer for values such as a
            // nested routine.
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
    }

    public class NavMeshAgent : Component
    {
        public Vector3 velocity, destination;
        public float speed;
        /// <summary>
        /// Never read: these transforms have no rotation, where Unity turns the object to face its
        /// motion.
        /// </summary>
        public bool updateRotation = true;

        internal void Step(float time)
        {
            var way = destination - transform.localPosition;
            if (way.magnitude <= speed * time)
            {
                transform.localPosition = destination;
                velocity = new Vector3();
            }
            else
            {
                velocity = way.normalized * speed;
                transform.localPosition += velocity * time;
            }
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// Throws when no object has the MainCamera tag, where Unity gives null.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Camera)) as Camera;

        // Orthographic, looking straight down: the screen is 800 by 600 points, 100 to a unit of x
        // and z, with its centre (400, 300) under the camera.
        public Ray ScreenPointToRay(Vector3 point) => new Ray(transform.localPosition + new Vector3((point.x - 400) / 100, 0, (point.y - 300) / 100), new Vector3(0, -1, 0));
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Contains(Vector3 point) => Enumerable.Range(0, 3).All(axis => Math.Abs(point[axis] - transform.localPosition[axis]) <= size[axis] / 2);

        // How far along the ray it enters the box, or null where it misses.
        internal float? Enter(Ray ray)
        {
            float near = 0, far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = transform.localPosition[axis] - size[axis] / 2, high = low + size[axis];
                if (ray.direction[axis] == 0)
                {
                    if (ray.origin[axis] < low || ray.origin[axis] > high) return null;
                    continue;
                }
                float first = (low - ray.origin[axis]) / ray.direction[axis], second = (high - ray.origin[axis]) / ray.direction[axis];
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            return near <= far ? near : null;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var collider in Engine.All<Collider>())
            {
                var distance = collider.Enter(ray);
                if (distance < nearest)
                {
                    nearest = distance.Value;
                    hit.collider = collider;
                }
            }
            return hit.collider != null;
        }
    }

    public enum KeyCode
    {
        Mouse0
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool mouse0;

        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && mouse0;
    }

    // The host's part: the scene, and frames played as the engine plays them.
    public static class Engine
    {
        const float frameTime = 0.1f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<(Collider trigger, GameObject other)> touching = new HashSet<(Collider, GameObject)>();

        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
            touching.Clear();
        }

        // One frame with the left button going down at a screen point; it is up again after it.
        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouse0 = true;
            Frame();
            Input.mouse0 = false;
        }

        internal static IEnumerable<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>());

        public static void Frame()
        {
            var scripts = All<MonoBehaviour>().ToList();
            // Those started from here on have already run to their first yield, so wait for the next frame.
            var running = coroutines.ToList();
            foreach (var script in scripts.Where(started.Add).ToList())
            {
                // OnEnable waits for the object's first frame here, while Unity calls it as the
                // component is added.
                Send(script, "OnEnable");
                Send(script, "Start");
            }
            if (Input.mouse0 && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
            {
                hit.collider.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, "OnMouseDown"));
            }
            scripts.ForEach(script => Send(script, "Update"));
            foreach (var coroutine in running)
            {
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
            }
            foreach (var agent in All<NavMeshAgent>()) agent.Step(frameTime);
            foreach (var trigger in All<Collider>().Where(c => c.isTrigger).ToList())
            {
                // An object counts as inside when its position point is in the box, whatever its
                // own collider's size, and needs no Rigidbody, unlike Unity.
                var inside = objects.Where(o => o != trigger.gameObject && o.GetComponent(typeof(Collider)) != null && trigger.Contains(o.transform.localPosition)).ToList();
                touching.RemoveWhere(pair => pair.trigger == trigger && !inside.Contains(pair.other));
                // OnTriggerEnter on the first frame inside, again after leaving.
                foreach (var other in inside.Where(o => touching.Add((trigger, o))))
                {
                    // Only the other object's scripts get the message; Unity also sends
                    // OnTriggerEnter to the trigger's own scripts.
                    other.components.OfType<MonoBehaviour>().ToList().ForEach(script => Send(script, "OnTriggerEnter", trigger));
                }
            }
        }

        // Messages are found by name, as the engine finds them.
        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            script.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
