// Stand-in for the Unity engine's host side, which the example and the tests drive: the loaded scene,
// scene loading, frames (Awake and Start, Update, FixedUpdate and physics, Invoke, coroutines, OnGUI),
// taps and keys, and one log of what a player sees or hears beyond the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameSeconds = 0.02f;
        /// <summary>Scenes loaded, sounds, links, quitting, the activity indicator, ads and script errors.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> Draws = new List<string>();
        /// <summary>Called when the loaded scene asks for another; each scene load clears it.</summary>
        public static Action LoadRequested;
        public static bool Quit;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static double time;
        internal static bool tapped;
        internal static KeyCode key;
        internal static Vector3 mouse;
        static (string name, Action build)[] scenes;
        static int pending = -1;
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The loaded scene's objects, inactive ones too.</summary>
        public static IEnumerable<GameObject> Objects => scene;

        /// <summary>Starts the game anew with its scene list (name and builder) and loads scene first.</summary>
        public static void Start(int first, params (string name, Action build)[] sceneList)
        {
            Log.Clear();
            Draws.Clear();
            PlayerPrefs.values.Clear();
            StartApp.StartAppWrapper.ready = false;
            Quit = false;
            time = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            scenes = sceneList;
            Load(first);
        }

        public static void Tap(float x, float y)
        {
            mouse = new Vector3(x, y, 0);
            tapped = true;
            Frame();
            tapped = false;
        }

        public static void Press(KeyCode pressed)
        {
            key = pressed;
            Frame();
            key = KeyCode.None;
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0 && !Quit; i--)
                Frame();
        }

        /// <summary>Keeps an object, with its children, out of the scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject o)
        {
            foreach (var part in Tree(o))
                scene.Remove(part);
            return o;
        }

        public static void Frame()
        {
            Wake();
            // Update runs before FixedUpdate and physics, and each runs once per 0.02-second
            // frame; Unity instead runs FixedUpdate and physics before Update, on its own fixed
            // clock, zero or more times per frame.
            Send("Update");
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics.Step();
            }
            foreach (var call in invokes.Where(c => c.due <= time).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gameObject.destroyed)
                    Call(call.owner, call.method);
            }
            foreach (var r in routines.Where(r => r.due <= time).ToList())
            {
                routines.Remove(r);
                if (!r.owner.gameObject.destroyed)
                    Resume(r.owner, r.routine);
            }
            foreach (var d in destroys.Where(d => d.due <= time).ToList())
            {
                destroys.Remove(d);
                Destroy(d.target, 0);
            }
            Wake();
            Draws.Clear();
            // OnGUI is called once per frame here, whereas Unity may call it several times per
            // frame, once for each GUI event.
            foreach (var b in Behaviours())
            {
                GUI.matrix = Matrix4x4.identity;
                GUI.skin = null;
                Call(b, "OnGUI");
            }
            time = Math.Round(time + FrameSeconds * Time.timeScale, 6);
            if (pending >= 0)
            {
                int next = pending;
                pending = -1;
                Load(next);
            }
        }

        static void Load(int index)
        {
            foreach (var o in scene)
                o.destroyed = true;
            scene.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Physics.Reset();
            LoadRequested = null;
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            Log.Add("scene loaded: " + scenes[index].name);
            scenes[index].build();
        }

        internal static void Request(int index)
        {
            pending = index;
            LoadRequested?.Invoke();
        }

        internal static int SceneIndex(string name) => Array.FindIndex(scenes, s => s.name == name);

        /// <summary>Awake for each behaviour newly on an active object, then Start, until no new one is left.</summary>
        static void Wake()
        {
            for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0;)
            {
                foreach (var b in fresh.Where(b => !b.awoken))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                foreach (var b in fresh.Where(b => b.gameObject.activeInHierarchy && !b.started))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && !b.gameObject.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, message);
        }

        /// <summary>The message to each behaviour of the object, as Unity sends collisions.</summary>
        internal static void Message(GameObject o, string message, object argument)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                if (!o.destroyed)
                    Call(b, message, argument);
        }

        /// <summary>Calls a method by name, whatever its access; an exception is logged, as Unity logs it.</summary>
        static void Call(MonoBehaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Log.Add($"{e.InnerException.GetType().Name}: {e.InnerException.Message} (in {key.Item1}.{name})");
            }
        }

        internal static void Later(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));
        internal static void Cancel(MonoBehaviour owner, string method) => invokes.RemoveAll(c => c.owner == owner && c.method == method);

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal static void Destroy(GameObject o, float delay)
        {
            if (delay > 0)
                destroys.Add((o, time + delay));
            else
            {
                // With no delay, the object and its children leave the scene at once, whereas
                // Unity's Destroy waits until after the current Update loop.
                foreach (var part in Tree(o))
                {
                    part.destroyed = true;
                    scene.Remove(part);
                }
                o.transform.parent = null;
            }
        }

        static List<GameObject> Tree(GameObject o) =>
            o.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(o).ToList();

        /// <summary>
        /// Copies an object, its children and their components into the scene as "NAME(Clone)"; fields
        /// that point into the original point into the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            var root = Copy(original, null, copies);
            // Every field declared below Component and MonoBehaviour is copied, private and
            // unserialized ones included, with references into the original switched to their
            // copies; Unity's Instantiate carries over only serialized fields.
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var type = pair.Key.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out var copy) ? copy : value);
                    }
            foreach (var part in Tree(root))
                part.transform.position += position - original.transform.position;
            root.transform.rotation = rotation;
            root.name = original.name + "(Clone)";
            return root;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                copy.components.Add(component);
                copies[c] = component;
            }
            foreach (var child in original.transform.children.ToList())
                Copy(child.gameObject, copy.transform, copies);
            return copy;
        }
    }
}
