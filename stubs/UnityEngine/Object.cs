// Stand-in for UnityEngine.Object: names, the destroyed-equals-null rule, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        internal bool destroyed;

        private string _name = string.Empty;
        public virtual string name { get { return _name; } set { _name = value; } }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return _id; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent); }
        public static Object Instantiate(Object original) { return Clone(original, null); }

        private static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Prefabs.CloneHierarchy(go, parent);
            if (original is Component c)
            {
                var clone = Prefabs.CloneHierarchy(c.gameObject, parent);
                int index = c.gameObject.components.IndexOf(c);
                return clone.components[index];
            }
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            Prefabs.CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0f) Engine.After(t, () => Destroy(obj));
            else Engine.QueueDestroy(obj);
        }
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var root in Engine.Roots.ToArray())
            {
                foreach (var go in root.SelfAndDescendants())
                {
                    if (!go.activeInHierarchy) continue;
                    if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) found.Add(c);
                }
            }
            return found.ToArray();
        }
    }
}
