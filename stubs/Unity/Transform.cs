// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, sibling order, plain position data).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        // Plain data: world position is the parent's position plus the local one.
        public Vector3 position
        {
            // Parent rotation and scale are ignored here. In Unity, a child's world position is
            // also rotated and scaled by its parents.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;
        // Turns forward towards the target (the up hint is not needed by callers).
        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position);

        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 pos = position; Quaternion rot = rotation;
            Host.ChangeHierarchy(gameObject, () =>
            {
                if (parentT != null) parentT.children.Remove(this); else Host.roots.Remove(gameObject);
                parentT = p;
                if (p != null) p.children.Add(this); else Host.roots.Add(gameObject);
            });
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        // "a/b": a child named a, then its child b; inactive ones included.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        List<Transform> Siblings => parentT != null ? parentT.children : null;
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? Host.roots.IndexOf(gameObject);
        public void SetSiblingIndex(int index)
        {
            var list = Siblings;
            // A root object keeps its place here. In Unity, a root's sibling index orders it among
            // the scene's root objects.
            if (list == null) return;
            list.Remove(this);
            list.Insert(System.Math.Clamp(index, 0, list.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
