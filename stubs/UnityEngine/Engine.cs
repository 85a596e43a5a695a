// Stand-in for the Unity engine: the frame loop, scene loading and contacts behind the engine's members, and
// the few members of its own that let a host (example/Player, the tests) register scenes and prefabs, run
// frames, set touches and report contacts. Physics is not simulated: contacts come from the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The physics step: FixedUpdate runs once for each 0.02 s of scaled time.</summary>
        public const float FixedTime = 0.02f;
        /// <summary>The length of a frame; a host may run frames faster than the physics steps.</summary>
        public static float FrameTime = FixedTime;
        static float physicsDue;
        /// <summary>Builds the objects of each scene, by build index.</summary>
        public static Action[] Scenes;
        public static readonly List<GameObject> Live = new List<GameObject>();
        public static bool Quit { get; internal set; }
        public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.values;

        internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static Touch[] touches = new Touch[0];
        internal static AsyncOperation loading;
        internal static int scene;

        /// <summary>Takes a prefab out of the scene and serves it to Resources.Load under that name.</summary>
        public static void Resource(string name, GameObject prefab)
        {
            Detach(prefab);
            resources[name] = prefab;
        }

        /// <summary>Clears every object, loads scene 0 and runs its first frame.</summary>
        public static void Start(bool clearPrefs)
        {
            foreach (var g in Live.ToList()) Remove(g);
            coroutines.Clear();
            invokes.Clear();
            loading = null;
            physicsDue = 0;
            Quit = false;
            if (clearPrefs) PlayerPrefs.Clear();
            Load(0);
            Frame();
        }

        /// <summary>The touch that Input reports in the next frame.</summary>
        public static void Touch(TouchPhase phase, Vector2 position) => touches = new[] { new Touch { phase = phase, position = position } };

        public static void Collide(GameObject a, GameObject b)
        {
            SendAll(a, "OnCollisionEnter", new Collision(b));
            SendAll(b, "OnCollisionEnter", new Collision(a));
        }

        public static void Trigger(GameObject a, GameObject b)
        {
            SendAll(a, "OnTriggerEnter", b.GetComponent<Collider>());
            SendAll(b, "OnTriggerEnter", a.GetComponent<Collider>());
        }

        public static void Frame()
        {
            Time.time += FrameTime * Time.timeScale;
            if (loading != null)
            {
                loading.progress = Math.Min(loading.progress + 0.1f, 0.9f);
                if (loading.allowSceneActivation && loading.progress >= 0.9f)
                {
                    var index = loading.scene;
                    loading = null;
                    Load(index);
                }
            }
            Wake();
            foreach (var b in Scripts()) if (b && b.enabled && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var c in coroutines.ToList())
                if (!c.owner || !(c.routine.Current is CustomYieldInstruction y && y.keepWaiting) && !c.routine.MoveNext()) coroutines.Remove(c);
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Send(i.owner, i.method);
            }
            for (physicsDue += FrameTime * Time.timeScale; physicsDue > FixedTime / 2; physicsDue -= FixedTime)
                foreach (var b in Scripts()) if (b && b.enabled) Send(b, "FixedUpdate");
            foreach (var b in Scripts()) if (b && b.enabled) Send(b, "Update");
            touches = new Touch[0];
        }

        /// <summary>The scripts of the active objects.</summary>
        public static List<MonoBehaviour> Scripts() =>
            Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        /// <summary>Calls a script's method by name, as the engine does; an exception is logged, as the engine does.</summary>
        public static void Send(MonoBehaviour script, string method, params object[] args)
        {
            try { script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        /// <summary>Whether a component can be seen: its object active, itself enabled and, for a Text, not faded out.</summary>
        public static bool Shown(Component c) =>
            c && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled) && (!(c is Text t) || t.alpha > 0);

        static void SendAll(GameObject g, string method, object arg)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Send(b, method, arg);
        }

        internal static void Wake()
        {
            foreach (var b in Scripts()) if (b && !b.awake) { b.awake = true; Send(b, "Awake"); }
        }

        internal static void Load(int index)
        {
            foreach (var g in Live.Where(g => g.transform.parent is null && !g.kept).ToList()) Remove(g);
            scene = index;
            Scenes[index]();
            Wake();
        }

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var g = new GameObject(original.name) { tag = original.tag };
            g.SetActive(original.activeSelf);
            g.transform.position = original.transform.position;
            g.transform.eulerAngles = original.transform.eulerAngles;
            g.transform.SetParent(parent);
            foreach (var c in original.components) if (!(c is Transform)) c.CopyTo(g);
            foreach (var child in original.transform.children) Copy(child.gameObject, g.transform);
            return g;
        }

        internal static void Remove(GameObject g)
        {
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            Live.Remove(g);
            foreach (var c in g.components)
            {
                if (c is MonoBehaviour b && b.awake) Send(b, "OnDestroy");
                c.destroyed = true;
            }
            g.destroyed = true;
        }

        static void Detach(GameObject g)
        {
            Live.Remove(g);
            foreach (var child in g.transform.children) Detach(child.gameObject);
        }
    }
}
