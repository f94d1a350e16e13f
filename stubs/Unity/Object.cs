// Stand-in for the Unity engine: Object (Unity's null), GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, destroyPending;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }

        internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);
        // Against null a destroyed object counts as null; two objects are equal only when they are the same one.
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null) return !Alive(b);
            if ((object)b == null) return !Alive(a);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o == null ? !Alive(this) : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Uses the short type name, as in "Cube (GameObject)". Unity uses the full type name, as
        /// in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        // Destroyed at the end of the current frame (or of the next one when called between frames).
        public static void Destroy(Object obj)
        {
            if (!Alive(obj) || obj.destroyPending) return;
            obj.destroyPending = true;
            Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child marks its whole hierarchy's root as persistent here. Unity's
            // DontDestroyOnLoad only works on root objects and their components, and only warns
            // for a child.
            if (Alive(go)) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static Object FindObjectOfType(Type type) =>
            Host.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        /// <summary>
        /// Only components are searched, so asking for GameObject returns an empty array here.
        /// Unity's FindObjectsOfType&lt;GameObject&gt; returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, persistent;
        readonly RectTransform rect;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            rect = new RectTransform { go = this };
            components.Add(rect);
            Host.roots.Add(this);
        }

        // Every object carries a RectTransform (stand-in: UI and plain objects alike).
        public Transform transform => rect;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (rect.parentT == null || rect.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            Host.ChangeHierarchy(this, () => activeSelfValue = value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return rect;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour m) Host.Added(m);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = rect; t != null; t = t.parentT)
                if (t.gameObject.activeInHierarchy)
                    foreach (var c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        // This object and its descendants, depth first, in child order.
        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            for (int i = 0; i < rect.children.Count; i++)
                foreach (var g in rect.children[i].gameObject.Subtree()) yield return g;
        }

        // "name" anywhere, "a/b" for b under a, "/a/b" with a a root; active objects only.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var g in Host.AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parentT; i--; }
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set { if (enabledValue == value) return; enabledValue = value; if (this is MonoBehaviour m) Host.Refresh(m); }
        }
    }
}
