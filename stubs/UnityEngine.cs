// Stand-in for the Unity engine: not the engine, only the members the game's scripts call, and
// Engine, the host's handle that starts a fresh engine and runs frames. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // Equals stays by reference, so collections are unchanged.
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Destroys an object at once. A GameObject leaves the scene: Find no longer sees it and its
        /// behaviours get OnDestroy and then no more messages.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                GameObject.all.Remove(gameObject);
                foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(behaviour, "OnDestroy");
            }
        }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf => active && !destroyed;

        /// <summary>
        /// The first active object with that name, else null.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(o => o.active && o.name == name);

        /// <summary>
        /// Activating runs OnEnable at once on each enabled behaviour, as the engine does.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value)
            {
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                    if (behaviour.enabled) Engine.Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// A Transform or RectTransform replaces the object's transform. A behaviour added to an
        /// active object gets OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            if (component is Transform added)
            {
                components.Remove(transform);
                transform = added;
            }
            components.Add(component);
            if (activeSelf && component is MonoBehaviour) Engine.Send(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Calls the method of that name on each behaviour of an active object, as the physics
        /// engine calls OnTriggerEnter and OnCollisionEnter.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeSelf) return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                if (value && !wasEnabled && gameObject.activeSelf && this is MonoBehaviour) Engine.Send(this, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Objects have no parents here, so local and world values are the same. Rotation is kept as
    /// Euler angles from 0 to 360, and Rotate adds to them.
    /// </summary>
    public class Transform : Component
    {
        Vector3 angles;
        public Vector3 position;

        public Vector3 localPosition { get => position; set => position = value; }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

        public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;

        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));

        static float Wrap(float angle) => ((angle % 360f) + 360f) % 360f;
    }

    public class RectTransform : Transform { }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// Engine.fixedDeltaTime inside FixedUpdate; fixedDeltaTime times timeScale in Update.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float smoothDeltaTime => deltaTime;

        /// <summary>
        /// Scaled game time since the engine started, which WaitForSeconds counts.
        /// </summary>
        internal static double time;
    }

    /// <summary>
    /// Ints and floats saved by key. A missing key, or one saved as the other type, reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static int GetInt(string key) => saved.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static float GetFloat(string key) => saved.TryGetValue(key, out var value) && value is float f ? f : 0f;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public enum KeyCode { A, D }

    /// <summary>
    /// The device's tilt and held keys, as the host sets them.
    /// </summary>
    public static class Input
    {
        public static Vector3 acceleration;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// The app's package name, as the host gives it.
        /// </summary>
        public static string identifier;

        /// <summary>
        /// The last address OpenURL was asked to open.
        /// </summary>
        public static string lastOpenedURL;

        public static void OpenURL(string url) => lastOpenedURL = url;
    }

    /// <summary>
    /// Writes to Player.log in the temporary folder, as a player build writes its log to a file
    /// rather than to standard output.
    /// </summary>
    public static class Debug
    {
        static StreamWriter log;

        public static void Log(object message)
        {
            log ??= new StreamWriter(new FileStream(Path.Combine(Path.GetTempPath(), "Player.log"),
                FileMode.Create, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
            log.WriteLine(message);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long frame;
        internal double resumeAt;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    /// <summary>
    /// The host's handle on the stand-in. Reset starts a fresh engine; Frames runs frames as the
    /// player loop does: a pending scene load, Start, FixedUpdate (while timeScale is above 0),
    /// Update, then coroutines. Inactive objects and disabled behaviours get no messages.
    /// </summary>
    public static class Engine
    {
        public const float fixedDeltaTime = 0.02f;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static long frame;

        /// <summary>
        /// Destroys every object, clears the engine's and the plug-ins' state and opens build
        /// index 0. PlayerPrefs stay, as they do between launches.
        /// </summary>
        public static void Reset()
        {
            UnloadScene();
            SceneManager.Reset();
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.time = 0;
            Input.acceleration = new Vector3(0, 0, 0);
            Input.keysHeld.Clear();
            Application.lastOpenedURL = null;
            AndroidDevice.installedPackages.Clear();
            AndroidDevice.startedActivities.Clear();
            EasyMobile.AdManager.Reset();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                frame++;
                SceneManager.Advance();
                foreach (var behaviour in Behaviours())
                {
                    if (!behaviour.started && Alive(behaviour))
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                }
                if (Time.timeScale > 0)
                {
                    Time.deltaTime = fixedDeltaTime;
                    foreach (var behaviour in Behaviours())
                        if (behaviour.started && Alive(behaviour)) Send(behaviour, "FixedUpdate");
                }
                Time.deltaTime = fixedDeltaTime * Time.timeScale;
                Time.time += Time.deltaTime;
                foreach (var behaviour in Behaviours())
                    if (behaviour.started && Alive(behaviour)) Send(behaviour, "Update");
                foreach (var coroutine in coroutines.ToList())
                {
                    if (!coroutine.owner.gameObject.activeSelf) coroutines.Remove(coroutine);
                    else if (coroutine.frame < frame && Time.time >= coroutine.resumeAt - 1e-6) Step(coroutine);
                }
            }
        }

        /// <summary>
        /// What a scene change does to the old scene: every object and coroutine goes.
        /// </summary>
        internal static void UnloadScene()
        {
            foreach (var gameObject in GameObject.all.ToList()) Object.Destroy(gameObject);
            coroutines.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Runs a coroutine to its next yield. null and WaitForEndOfFrame resume in the next
        /// frame, WaitForSeconds once that much scaled time has passed.
        /// </summary>
        static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame;
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static List<MonoBehaviour> Behaviours() =>
            GameObject.all.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static bool Alive(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeSelf;

        /// <summary>
        /// Calls a message, public or private, by name; a behaviour without it is skipped.
        /// </summary>
        internal static void Send(Component target, string message, object value = null)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, message), out var method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
