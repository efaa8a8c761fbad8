// A plain stand-in for the Unity engine, written from what src/ calls: its host, which is the stand-in's own and not the engine's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine's part: scene set-ups, frames with the keys held, the scripts' messages by name, coroutines,
    /// the sound log and what the screen would draw.
    /// </summary>
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int resume;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroying = new List<Object>();
        internal static List<string> sounds = new List<string>();
        static readonly Dictionary<string, Action> setups = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static string pending;
        static bool building;

        public static int frame { get; private set; }
        internal static int loadFrame;
        public static string scene { get; private set; }
        public static bool quit { get; internal set; }

        public static void Register(string sceneName, Action setup) => setups[sceneName] = setup;

        /// <summary>Loads a scene now: what DontDestroyOnLoad didn't keep is destroyed, then the set-up builds the scene and its objects awake.</summary>
        public static void Load(string sceneName)
        {
            Action setup = SetupOf(sceneName);
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent is null && !go.kept) Kill(go);
            scene = sceneName;
            loadFrame = frame;
            building = true;
            try { setup(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray()) Awake(go);
        }

        internal static void RequestLoad(string sceneName)
        {
            SetupOf(sceneName);
            pending = sceneName;
        }

        static Action SetupOf(string sceneName) =>
            setups.TryGetValue(sceneName, out Action setup) ? setup : throw new InvalidOperationException($"Scene '{sceneName}' has no set-up");

        /// <summary>Takes an object and its children out of the scene, as a prefab: no messages, not found.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        /// <summary>One frame of 0.02 s with these keys held.</summary>
        public static void Frame(params string[] keys)
        {
            frame++;
            Input.last = Input.held;
            Input.held = new HashSet<string>(keys);
            foreach (MonoBehaviour script in Scripts()) Run(script, "Start", null);
            // FixedUpdate runs exactly once per frame here, followed by one physics step, unlike
            // Unity, which may run it zero, one or several times in a frame depending on the time
            // passed.
            foreach (MonoBehaviour script in Scripts()) Run(script, "FixedUpdate", null);
            Physics2D.Step();
            foreach (MonoBehaviour script in Scripts()) Run(script, "Update", null);
            foreach (Routine routine in routines.ToArray())
            {
                // A routine is dropped only when its owner is destroyed, so it keeps running while
                // the owner's GameObject is inactive, unlike Unity, which stops a script's
                // coroutines when its GameObject is deactivated.
                if (!Object.Alive(routine.owner)) routines.Remove(routine);
                else if (routine.resume <= frame) Step(routine);
            }
            foreach (Object o in destroying.ToArray()) Kill(o);
            destroying.Clear();
            if (pending is not null)
            {
                string next = pending;
                pending = null;
                Load(next);
            }
        }

        public static List<string> TakeSounds()
        {
            List<string> taken = sounds;
            sounds = new List<string>();
            return taken;
        }

        /// <summary>What would be drawn: UI in pixels, and the world's objects near the main camera if there is one.</summary>
        public static List<string> Screen()
        {
            var lines = new List<string>();
            GameObject view = GameObject.FindGameObjectWithTag("MainCamera");
            foreach (GameObject go in Live())
            {
                Vector3 p = go.transform.position;
                if (view is not null && go.GetComponentInParent<Canvas>() is null
                    && (Math.Abs(p.x - view.transform.position.x) > 10 || Math.Abs(p.y - view.transform.position.y) > 6)) continue;
                string shown = "";
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                Animator animator = go.GetComponent<Animator>();
                if (sr is not null && sr.enabled)
                    shown += (animator is not null && animator.enabled && animator.state is not null ? " anim " + animator.state : " sprite " + sr.sprite?.name)
                        + (sr.flipX ? " flipped" : "");
                foreach (Graphic g in go.components.OfType<Graphic>().Where(g => g.enabled))
                    shown += (g is Image image ? " sprite " + image.sprite?.name : g is Text text ? $" text \"{text.text}\"" : "") + " color " + g.color;
                if (go.GetComponent<ParticleSystem>() is ParticleSystem particles && particles.playing) shown += " particles";
                if (shown != "") lines.Add(FormattableString.Invariant($"{go.name} ({p.x:0.00}, {p.y:0.00}){shown}"));
            }
            return lines;
        }

        /// <summary>Forgets every object, routine, key, sound and scene, for the tests; the set-ups stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            destroying.Clear();
            routines.Clear();
            sounds.Clear();
            Physics2D.Reset();
            Input.held.Clear();
            Input.last.Clear();
            Random.generator = new System.Random(1);
            frame = loadFrame = 0;
            pending = scene = null;
            quit = false;
        }

        internal static List<GameObject> Live() => objects.Where(go => !go.destroyed && go.Active).ToList();

        static List<MonoBehaviour> Scripts() => Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        internal static void Send(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray()) Run(script, message, argument);
        }

        // A script's first message of a frame comes after its Start; one destroyed before its Start gets none.
        static void Run(MonoBehaviour script, string message, object argument)
        {
            // Nothing here reads the script's enabled flag, so a disabled MonoBehaviour still gets
            // Start, FixedUpdate and Update, unlike Unity, which skips those messages for a
            // disabled script.
            if (!Object.Alive(script) || !script.gameObject.Active) return;
            if (!script.started && (destroying.Contains(script) || destroying.Contains(script.gameObject))) return;
            if (!script.started)
            {
                script.started = true;
                Invoke(script, "Start", null);
            }
            if (message != "Start") Invoke(script, message, argument);
        }

        static void Invoke(MonoBehaviour script, string message, object argument)
        {
            var key = (script.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, argument is null ? null : new[] { argument }, null);
        }

        internal static void Awake(GameObject go)
        {
            if (building || !go.inScene || !go.Active) return;
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (script.awoken) continue;
                script.awoken = true;
                Invoke(script, "Awake", null);
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            Awake(go);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Clone(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            AwakeTree(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        // Destroying an object destroys its children; its coroutines stop with it.
        static void Kill(Object o)
        {
            // No OnDestroy message is sent, unlike Unity, which calls it on the scripts of a
            // destroyed object that had been active.
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        // null waits for the next frame, a WaitForSeconds for that much game time.
        static void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) routines.Remove(routine);
            else if (routine.steps.Current is WaitForSeconds wait)
                routine.resume = frame + Math.Max(1, (int)Math.Ceiling(wait.seconds / Time.deltaTime - 1e-3));
            else routine.resume = frame + 1;
        }
    }
}
