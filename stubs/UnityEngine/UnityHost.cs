// Not Unity's API: the one small surface through which the host (the example, the tests) does the part of
// Unity's player and editor in this plain stand-in: run a frame, press a key, register scenes and prefabs,
// hear about animator triggers, read what the screen would show, reset the world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static AsyncOperation loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        public static string Scene { get; private set; }
        public static bool Quit { get; internal set; }
        public static int Vibrations { get; internal set; }

        /// <summary>Told each time a script sets an animator trigger, so that the host can play the clip's events.</summary>
        public static event Action<Animator, string> Triggered;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes the object out of the world as a prefab; with a path, Resources.Load finds it there.</summary>
        public static GameObject RegisterPrefab(GameObject prefab, string path = null)
        {
            MarkAsset(prefab);
            world.Remove(prefab);
            if (path != null) Resources.prefabs[path] = prefab;
            return prefab;
        }

        public static void PressKey(KeyCode key) => Input.down.Add(key);

        /// <summary>Every live object of the scene, children included.</summary>
        public static IEnumerable<GameObject> AllObjects() => world.ToList().SelectMany(Tree).Where(g => !g.destroyed);

        /// <summary>The clip an audio source last played and the volume it played it at.</summary>
        public static (string clip, float volume) LastPlayed(AudioSource source) => (source.played, source.playedVolume);

        public static void Reset()
        {
            foreach (var g in world.ToList()) DestroyNow(g);
            world.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear(); Resources.prefabs.Clear();
            Physics2D.Reset();
            Input.down.Clear();
            loading = null; Scene = null; Triggered = null;
            Quit = false; Vibrations = 0;
            Time.time = 0f; Time.timeScale = 1f;
        }

        /// <summary>Runs one frame of dt seconds: physics, Start, Update, invokes and coroutines, destroys, scene loads.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Physics2D.Simulate(Time.deltaTime);
            var live = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.started && Alive(b)).ToList()) { b.started = true; Call(b, "Start"); }
            foreach (var b in live.Where(b => b.started && Alive(b))) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (!c.done && !(c.owner && c.owner.gameObject.activeInHierarchy)) c.done = true;
                if (!c.done && c.frame < frame && Time.time >= c.until) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                if (d.obj is GameObject g) DestroyNow(g);
                else if (d.obj is Component k && k) { k.destroyed = true; k.gameObject.components.Remove(k); }
            }
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.15f);
                else if (loading.allowSceneActivation) Load();
            }
            Input.down.Clear();
        }

        static void Load()
        {
            var op = loading;
            loading = null;
            foreach (var g in world.Where(g => !g.keep).ToList()) DestroyNow(g);
            Scene = op.scene;
            scenes[op.scene]();
            op.progress = 1f;
            op.isDone = true;
        }

        static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static bool Alive(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void DestroyNow(GameObject g)
        {
            foreach (var c in g.transform.children.ToList()) DestroyNow(c.gameObject);
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            g.transform.parentT?.children.Remove(g.transform);
            world.Remove(g);
        }

        internal static void MarkAsset(GameObject g)
        {
            foreach (var o in Tree(g)) o.asset = true;
        }

        internal static void Trigger(Animator animator, string name) => Triggered?.Invoke(animator, name);

        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy || g.asset) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Wake(m);
            foreach (var c in g.transform.children.ToList()) Awaken(c.gameObject);
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (m.awoken || !m) return;
            m.awoken = true;
            Call(m, "Awake");
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = frame;
            if (!c.routine.MoveNext()) { c.done = true; return; }
            c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        // Calls a script's message method by name, private ones too, as Unity does; an exception is logged and the game goes on.
        internal static void Call(MonoBehaviour target, string method, object arg = null)
        {
            if (!target) return;
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message} ({target.GetType().Name}.{method})\n{e.InnerException.StackTrace}");
            }
        }
    }
}
