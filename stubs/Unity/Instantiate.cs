// Stand-in for the Unity engine: Instantiate clones a hierarchy with its components' fields, as Unity does for prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            Host.Suspended(() =>
            {
                root = CloneTree(source, map);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                root.name = source.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (placed) { root.transform.position = position; root.transform.rotation = rotation; }
            });
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { activeSelfValue = source.activeSelf };
            map[source] = copy;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition; to.localRotation = from.localRotation; to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta; to.offsetMin = from.offsetMin; to.offsetMax = from.offsetMax;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            foreach (var child in from.children)
                CloneTree(child.gameObject, map).transform.SetParent(to, false);
            return copy;
        }

        // Every instance field of the script's classes and of the UI stand-ins; not the engine's own bookkeeping.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
            // Copies every declared instance field, private and unserialized ones included, and
            // rebinds delegates to the clones. Unity's Instantiate copies only serialized fields
            // and leaves the others at their initial values.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    f.SetValue(to, Map(f.GetValue(from), f.GetValue(to), map));
        }

        // A reference into the source hierarchy becomes the clone's counterpart; arrays, lists and events are copied.
        static object Map(object value, object fresh, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
                case Delegate d: return d.Target != null && map.TryGetValue(d.Target, out var target) ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
                case UnityEventBase e:
                    var events = (UnityEventBase)Activator.CreateInstance(e.GetType());
                    foreach (var l in e.listeners) events.listeners.Add((Delegate)Map(l, null, map));
                    return events;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Map(a.GetValue(i), null, map), i);
                    return array;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Map(item, null, map));
                    return copy;
                default:
                    return value.GetType().IsValueType ? value : fresh ?? value;  // other containers: the clone's own, from its initialisers
            }
        }
    }
}
