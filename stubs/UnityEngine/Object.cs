// Stand-in for the Unity engine (UnityEngine): objects, components and their hierarchy.
// Lifecycle messages are sent by Engine; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only the bool conversion treats a destroyed object as missing. Here == null stays false for
    /// it, whereas Unity's overloaded == makes a destroyed object equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object is false, as Unity's null check makes it
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // Clones the object, its components' field values and its children; references inside the
        // clone point at the clone's own parts
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject clone = original.Clone(null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (FieldInfo field in Engine.Fields(pair.Key.GetType()))
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value != null && map.TryGetValue(value, out object own) ? own : value);
                }
            clone.transform.position = position;
            Engine.Refresh(clone);
            return clone;
        }

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string other) => tag == other;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Sends neither Awake nor OnEnable, whereas Unity sends both at once for a script
            // added to an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Awake and OnEnable, or OnDisable, for every script whose state this changes
        public void SetActive(bool value)
        {
            if (destroyed || activeSelf == value)
                return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        internal GameObject Clone(Transform parent, Dictionary<object, object> map)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)" to
            // the name of the root copy.
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                component.gameObject = copy;
                if (c is Behaviour b)
                    ((Behaviour)component).isEnabled = b.isEnabled;
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The component's object and its active children, as Unity's default does
        public T[] GetComponentsInChildren<T>() =>
            transform.Hierarchy().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
    }

    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform mParent;
        public Vector3 position;

        public Transform parent
        {
            get => mParent;
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                mParent?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Matches only a direct child's exact name, whereas Unity's Transform.Find also follows a
        /// path such as "a/b" down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        // This object and all below it, parents first
        internal IEnumerable<GameObject> Hierarchy() => new[] { gameObject }.Concat(children.SelectMany(c => c.Hierarchy()));
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Engine.Refresh(gameObject, false);
            }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because " + name + " is inactive");
                return null;
            }
            return Engine.Start(this, routine);
        }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
