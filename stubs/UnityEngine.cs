// Stand-in for the Unity engine (UnityEngine): only the members that the scripts in src/ call,
// doing the plain work behind them, plus Engine, which the host (example/) uses to run frames.
// Not Unity's code: nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using Num = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// Plays the engine side of each frame: Engine.Frame runs Awake and Start for newly active
    /// behaviours, moves bodies by their velocity, sends trigger messages, then Update, then due
    /// coroutines, and last any pending scene load. Behaviours get messages by name through
    /// reflection. Only Awake, Start, Update, OnLevelWasLoaded and the trigger messages are ever
    /// sent, so unlike Unity there is no FixedUpdate, LateUpdate, OnEnable or OnDisable.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Destruction happens at once here: the object reads as null and leaves its lists
        /// immediately, whereas Unity delays it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (!o)
                return;
            o.destroyed = true;
            if (o is Component c)
                c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                GameObject.all.Remove(g);
                foreach (var child in GameObject.all.ToArray())
                    if (child.transform.parent == g.transform)
                        Destroy(child);
                foreach (var component in g.components)
                    component.destroyed = true;
            }
        }

        /// <summary>
        /// This only flags the GameObject, even a child. Unity keeps only root GameObjects this
        /// way.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool isActiveAndEnabled => this && enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Resume(this, routine);

        // Runs the routine to its next yield and notes when it wakes again.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        public Quaternion rotation = new Quaternion(Num.Quaternion.Identity);

        // A child follows its parent's position; its rotation is its own.
        public Transform parent
        {
            get => parentTransform;
            set { var world = position; parentTransform = value; position = world; }
        }
        public Vector3 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value + -parent.position : value;
        }
        public Vector3 forward => Vector3.From(Num.Vector3.Transform(Num.Vector3.UnitZ, rotation.value));

        public void Translate(Vector3 translation) => position = position + Vector3.From(Num.Vector3.Transform(translation.value, rotation.value));
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            rotation = new Quaternion(Num.Quaternion.Normalize(rotation.value * Quaternion.Euler(xAngle, yAngle, zAngle).value));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal Num.Vector3 value => new Num.Vector3(x, y, z);
        internal static Vector3 From(Num.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal Num.Quaternion value => new Num.Quaternion(x, y, z, w);

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));
        public override string ToString() => FormattableString.Invariant($"({x:F3}, {y:F3}, {z:F3}, {w:F3})");
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetButtonDown(string buttonName) => Engine.pressed.Contains(buttonName);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.Error.WriteLine(message);
        // Rays are drawn in the editor's Scene view only; a built player draws nothing.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets Engine.quit, which ends the host's input loop, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, while Unity adds the required component along with this one.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    // Not part of Unity: what the host uses to register scenes, press buttons and run frames.
    public static class Engine
    {
        public static float frameTime = 0.02f;
        public static bool quit;
        internal static HashSet<string> pressed = new HashSet<string>();
        static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

        public static IEnumerable<GameObject> objects => GameObject.all;
        public static void AddScene(string name, Action build) => SceneManager.scenes.Add((name, build));
        public static void Press(string buttonName) => pressed.Add(buttonName);

        public static void Reset()
        {
            foreach (var g in GameObject.all.ToArray())
                Object.Destroy(g);
            SceneManager.scenes.Clear();
            SceneManager.pending = -1;
            MonoBehaviour.routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            quit = false;
        }

        internal static T[] Live<T>() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal static void Send(GameObject target, string message, object argument = null)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToArray())
                Send(behaviour, message, argument);
        }

        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && behaviour)
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        internal static void Wake()
        {
            foreach (var behaviour in Live<MonoBehaviour>())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
        }

        // Start runs before a behaviour's first Update, so a scene is shown as it starts.
        internal static void Begin()
        {
            Wake();
            foreach (var behaviour in Live<MonoBehaviour>())
                if (behaviour.isActiveAndEnabled && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Begin();
            foreach (var body in Live<Rigidbody>())
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            Triggers();
            foreach (var behaviour in Live<MonoBehaviour>())
                if (behaviour.isActiveAndEnabled && behaviour.started)
                    Send(behaviour, "Update");
            foreach (var routine in MonoBehaviour.routines.ToArray())
                if (!routine.owner || Time.time >= routine.wake)
                {
                    MonoBehaviour.routines.Remove(routine);
                    if (routine.owner)
                        MonoBehaviour.Resume(routine.owner, routine.routine);
                }
            if (SceneManager.pending >= 0)
                SceneManager.Load(SceneManager.pending);
            pressed.Clear();
        }

        static void Triggers()
        {
            var boxes = Live<BoxCollider>();
            var now = new HashSet<(Collider, Collider)>();
            // Any overlapping pair of a trigger box and a non-trigger box gets messages here with
            // no Rigidbody needed, while Unity sends them only when one of the two has a
            // Rigidbody.
            foreach (var trigger in boxes.Where(b => b.isTrigger))
                foreach (var other in boxes.Where(b => !b.isTrigger && b.Overlaps(trigger)))
                    now.Add((trigger, other));
            foreach (var pair in now)
            {
                if (!touching.Contains(pair))
                    SendBoth(pair, "OnTriggerEnter");
                SendBoth(pair, "OnTriggerStay");
            }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.trigger && pair.other)
                    SendBoth(pair, "OnTriggerExit");
            touching = now;
        }

        static void SendBoth((Collider trigger, Collider other) pair, string message)
        {
            Send(pair.trigger.gameObject, message, pair.other);
            Send(pair.other.gameObject, message, pair.trigger);
        }
    }
}
