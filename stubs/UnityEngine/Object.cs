// A plain stand-in for the Unity engine, written from what src/ calls: objects, components and transforms.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        internal static bool Alive(Object o) => o is not null && !o.destroyed;

        // A destroyed object compares equal to null, as the engine's objects do.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) =>
            Host.Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Host.Instantiate(original, position, rotation);

        public static void Destroy(Object obj) => Host.destroying.Add(obj);

        /// <summary>
        /// A component passed here throws InvalidCastException, unlike Unity, which keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Live())
                foreach (Component c in go.components)
                    if (c is T found) return found;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true, kept;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        internal bool Active => activeSelf && (transform.parent is null || transform.parent.gameObject.Active);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Host.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if ((component is Graphic || component is Canvas || component is CanvasRenderer) && !(transform is RectTransform))
            {
                // A UI object's transform is a RectTransform.
                Transform old = transform;
                transform = new RectTransform { gameObject = this, parent = old.parent, children = old.children, localPosition = old.localPosition };
                if (old.parent is not null) old.parent.children[old.parent.children.IndexOf(old)] = transform;
                foreach (Transform child in transform.children) child.parent = transform;
                components[0] = transform;
            }
            components.Add(component);
            Host.Awake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!Active) return null;
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found is null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = transform; t is not null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return null;
        }

        /// <summary>
        /// The whole name must match, unlike Unity's Find, which also accepts a path through
        /// parents separated by '/'.
        /// </summary>
        public static GameObject Find(string name) => Host.Live().Find(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Host.Live().Find(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().FindAll(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : Component => gameObject.GetComponentInParent<T>();

        // Instantiate's copy: every field value, pointing at the new object.
        internal Component CopyTo(GameObject target)
        {
            // MemberwiseClone is shallow: fields that point at the original's children or
            // components still point at them in the copy, unlike Unity's Instantiate, which
            // repoints references inside the copied hierarchy to the copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            if (copy is MonoBehaviour script) script.awoken = script.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;

        // The world position: a child keeps its offset from its parent.
        public Vector3 position
        {
            // Only the parent's position is added; the parent's rotation and scale are ignored,
            // unlike Unity, where a child's world position turns and scales with its parent.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public void Translate(Vector3 translation) => position += translation;

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
