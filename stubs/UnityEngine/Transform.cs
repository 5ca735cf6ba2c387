// Stand-in for Unity's Transform (engine not here): the parent/child tree with local and world position, rotation, scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPositionField;
        internal Quaternion localRotationField = Quaternion.identity;
        internal Vector3 localScaleField = Vector3.one;

        public Vector3 localPosition { get => localPositionField; set => localPositionField = value; }
        public Quaternion localRotation { get => localRotationField; set => localRotationField = value; }
        public Vector3 localScale { get => localScaleField; set => localScaleField = value; }
        public Vector3 localEulerAngles { get => localRotationField.eulerAngles; set => localRotationField = Quaternion.Euler(value); }

        public Transform parent { get => parentField; set => SetParent(value, true); }
        public Transform root => parentField is null ? this : parentField.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parentField is null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);
        public Quaternion rotation
        {
            get => parentField is null ? localRotationField : parentField.rotation * localRotationField;
            set => localRotationField = parentField is null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => parentField is null ? localPositionField
                : parentField.position + parentField.rotation * Vector3.Scale(parentField.lossyScale, localPositionField);
            set
            {
                if (parentField is null) { localPositionField = value; return; }
                var s = parentField.lossyScale;
                var p = Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
                localPositionField = new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
            }
        }

        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotationField = localRotationField * Quaternion.Euler(xAngle, yAngle, zAngle);

        // Finds a child by name, or by a path of names separated by '/'.
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // Nothing here stops a descendant becoming the parent; Unity refuses such a loop.
            if (ReferenceEquals(p, parentField)) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentField?.children.Remove(this);
            parentField = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p is null ? Vector3.one : p.lossyScale;
                localScaleField = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) UnityHost.Propagate(gameObject, !wasActive, true);
        }

        // Puts another transform (a RectTransform) in this one's place in the tree and on the game object.
        internal void ReplaceWith(Transform other)
        {
            other.parentField = parentField;
            other.children = children;
            other.localPositionField = localPositionField;
            other.localRotationField = localRotationField;
            other.localScaleField = localScaleField;
            if (parentField != null) parentField.children[parentField.children.IndexOf(this)] = other;
            foreach (var child in children) child.parentField = other;
            other.gameObject = gameObject;
            other.awoken = awoken;
            other.live = live;
            gameObject.components[0] = other;
            destroyed = true;
        }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;
    }
}
