// Stand-in for UnityEngine.GameObject: components, active state and the messages it sends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool _activeSelf = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (!asset) Engine.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } }
        public int layer;
        public bool activeInHierarchy
        {
            get { return !isAsset && !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            var before = SelfAndDescendants().Where(g => g.activeInHierarchy).ToList();
            _activeSelf = value;
            if (value) Engine.Activated(this);
            else Engine.Deactivated(before);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var g in child.gameObject.SelfAndDescendants())
                    yield return g;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        /// <summary>The first such component on this object or the nearest parent that has one.</summary>
        public T GetComponentInParent<T>()
        {
            // Unlike Unity, whose GetComponentInParent without includeInactive returns only
            // components on active objects, this stub checks every object from this one up to its
            // root, active or not, and returns the first match.
            for (Transform t = transform; t != null; t = t.parent)
            {
                object c = t.gameObject.GetComponent(typeof(T));
                if (c != null) return (T)c;
            }
            return default(T);
        }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        /// <summary>The components of the active objects from this one down (an asset's objects count by their own active state).</summary>
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>With includeInactive, the inactive objects from this one down count too.</summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return includeInactive ? SelfAndDescendants().SelectMany(g => g.GetComponents<T>()).FirstOrDefault() : GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return SelfAndDescendants().Where(g => g.activeInHierarchy || (isAsset && g._activeSelf))
                .SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                received |= Engine.Call(c, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Finds an active object by name, or by a path from a root ("A/B").</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = path.Substring(0, slash), rest = path.Substring(slash + 1);
                foreach (var root in Engine.Roots.Where(r => r.name == rootName && r.activeInHierarchy))
                {
                    var t = root.transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (var root in Engine.Roots.ToArray())
                foreach (var g in root.SelfAndDescendants())
                    if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
    }

    public class Component : Object
    {
        private GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
    }

    /// <summary>A box collider: only its size and whether it is enabled (no physics runs).</summary>
    public class BoxCollider : Behaviour
    {
        public Vector3 size;
    }

    /// <summary>What draws an object: only its order among the drawn (nothing is drawn).</summary>
    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy && Engine.IsAwake(this))
                    Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
