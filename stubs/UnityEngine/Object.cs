// A plain stand-in for Unity's objects, game objects, components and transforms,
// written from how this game's scripts call them; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int counter;
        internal int id = ++counter;
        internal bool destroyed;
        public string name { get; set; }

        // Unity's null rule: a destroyed object equals null and is false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped))
                            f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            UnityHost.Awaken(copy);
            return copy;
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, layer = o.layer, active = o.active };
            map[o] = g;
            g.components.Clear();
            foreach (var c in o.components)
            {
                // MemberwiseClone copies every field, private ones too, and a copied list or
                // dictionary stays shared with the original unless Cloned replaces it; Unity
                // copies only serialized fields and gives the copy its own collections.
                var k = (Component)c.MemberwiseClone();
                k.id = ++counter;
                k.gameObject = g;
                k.Cloned();
                g.components.Add(k);
                map[c] = k;
            }
            g.transform = (Transform)map[o.transform];
            g.transform.children = new List<Transform>();
            g.transform.parentT = parent;
            parent?.children.Add(g.transform);
            foreach (var child in o.transform.children)
                Clone(child.gameObject, g.transform, map);
            if (parent != null) UnityHost.world.Remove(g);
            return g;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) UnityHost.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = target as GameObject ?? ((Component)target).gameObject;
            while (t.transform.parent != null) t = t.transform.parent.gameObject;
            t.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            // Of the types passed, only RectTransform is used, to pick the transform; Unity adds a
            // component of every type listed.
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            UnityHost.world.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            active = value;
            // Only Awake is run on activation, and deactivating sends nothing; Unity also sends
            // OnEnable and OnDisable.
            if (value) UnityHost.Awaken(this);
        }

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour m && activeInHierarchy && !asset) UnityHost.Wake(m);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var t in transform.children)
                if (t.gameObject.activeSelf && (c = t.gameObject.GetComponentInChildren<T>()) != null) return c;
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string method, object value = null)
        {
            // A method that no script has is skipped silently; Unity's default logs an error when
            // nothing receives the message.
            foreach (var m in components.OfType<MonoBehaviour>().ToList()) UnityHost.Call(m, method, value);
        }

        public static GameObject FindWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string t) => FindWithTag(t);
        public static GameObject[] FindGameObjectsWithTag(string t) =>
            UnityHost.AllObjects().Where(g => g.tag == t && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        internal virtual void Cloned() { }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            // Anything yielded other than WaitForSeconds, a yielded Coroutine included, waits just
            // one frame here; Unity waits for a yielded Coroutine to finish.
            UnityHost.Advance(c);
            if (!c.done) UnityHost.coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void Invoke(string methodName, float time) => UnityHost.invokes.Add((this, methodName, Time.time + time));
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float until;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentT;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // The parent's position is added as it stands, without the parent's rotation or scale,
            // both of which Unity applies.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public Transform parent
        {
            get => parentT;
            set
            {
                var world = position;
                parentT?.children.Remove(this);
                parentT = value;
                if (value == null) UnityHost.world.Add(gameObject);
                else
                {
                    value.children.Add(this);
                    UnityHost.world.Remove(gameObject);
                    if (value.gameObject.asset) UnityHost.MarkAsset(gameObject);
                }
                position = world;
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches direct children by exact name; Unity also accepts a slash-separated path to
        /// deeper children.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
