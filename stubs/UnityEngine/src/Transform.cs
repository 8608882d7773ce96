// Stands in for the Unity engine (Transform, RectTransform): a plain replacement that lets the project's code run outside Unity.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }

    /// <summary>
    /// Position, rotation and scale of an object, and its place in the parent/child hierarchy. World values
    /// are computed from the local values up the parent chain.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        /// <summary>
        /// Internal in this stub, while Unity's Transform.root is public.
        /// </summary>
        internal Transform root
        {
            get
            {
                var t = this;
                while (t._parent != null) t = t._parent;
                return t;
            }
        }

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>Changes the parent; with worldPositionStays the world position, rotation and scale are kept.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent)) return;
            for (var t = p; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make a transform its own ancestor.");
                    return;
                }
            }

            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            var before = Engine.CaptureActivity(this);

            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (p != null && p.gameObject != null) gameObject?.MoveToScene(p.gameObject.scene);

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = p != null ? p.lossyScale : Vector3.one;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y),
                    Divide(worldScale.z, parentScale.z));
            }

            Engine.ApplyActivityChange(before);
        }

        private static float Divide(float a, float b) => b == 0f ? 0f : a / b;

        internal void DetachFromParentForDestroy()
        {
            _parent?.children.Remove(this);
            _parent = null;
        }

        public int GetSiblingIndex() => _parent != null ? _parent.children.IndexOf(this) : Engine.RootIndex(this);

        public void SetSiblingIndex(int index)
        {
            // A transform with no parent is left where it is here, while Unity reorders it among
            // the scene's root objects.
            if (_parent == null) return;
            var list = _parent.children;
            list.Remove(this);
            list.Insert(Mathf.Clamp(index, 0, list.Count), this);
        }

        /// <summary>Finds a child by name, or by a path "a/b/c" of names below this transform.</summary>
        public Transform Find(string n)
        {
            var current = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in current.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                current = next;
                if (current == null) return null;
            }
            return current;
        }

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = Quaternion.Normalize(value);
        }

        public Vector3 localScale
        {
            get => _localScale;
            set => _localScale = value;
        }

        public Vector3 localEulerAngles
        {
            get => _localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
                return _parent != null ? _parent.localToWorldMatrix * local : local;
            }
        }

        public Vector3 position
        {
            get => _parent != null ? _parent.TransformPoint(_localPosition) : _localPosition;
            set => _localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value;
        }

        public Quaternion rotation
        {
            get => _parent != null ? _parent.rotation * _localRotation : _localRotation;
            set => localRotation = _parent != null ? Quaternion.Inverse(_parent.rotation) * value : value;
        }

        /// <summary>
        /// Internal in this stub, while Unity's Transform.lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale => _parent != null ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p) => localToWorldMatrix.inverse.MultiplyPoint3x4(p);

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = _localRotation * q;
            else rotation = q * rotation;
        }

        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
    }

    /// <summary>
    /// A Transform for UI: a rectangle placed by anchors, pivot, anchored position and size delta relative
    /// to the parent rectangle.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        private Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        /// <summary>Where the anchored position is measured from, in the parent's local space.</summary>
        private Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                var anchorX = Mathf.LerpUnclamped(_anchorMin.x, _anchorMax.x, _pivot.x);
                var anchorY = Mathf.LerpUnclamped(_anchorMin.y, _anchorMax.y, _pivot.y);
                return new Vector2(pr.x + pr.width * anchorX, pr.y + pr.height * anchorY);
            }
        }

        /// <summary>Anchors keep the anchored position when they change, as in Unity.</summary>
        internal Vector2 anchorMin
        {
            get => _anchorMin;
            set
            {
                var anchored = anchoredPosition;
                _anchorMin = value;
                anchoredPosition = anchored;
            }
        }

        /// <summary>
        /// Both anchor properties are internal in this stub, while Unity's RectTransform makes
        /// anchorMin and anchorMax public.
        /// </summary>
        internal Vector2 anchorMax
        {
            get => _anchorMax;
            set
            {
                var anchored = anchoredPosition;
                _anchorMax = value;
                anchoredPosition = anchored;
            }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>Moving the pivot keeps the rectangle in place.</summary>
        public Vector2 pivot
        {
            get => _pivot;
            // When pivot is set from code, Unity leaves anchoredPosition unchanged, so the
            // rectangle shifts around the new pivot. This stub instead moves localPosition by the
            // pivot change times the size, so the rectangle stays in place and anchoredPosition
            // changes.
            set
            {
                var size = rect.size;
                var delta = value - _pivot;
                _pivot = value;
                localPosition += new Vector3(delta.x * size.x, delta.y * size.y, 0f);
            }
        }

        public Vector2 anchoredPosition
        {
            get
            {
                var reference = AnchorReference;
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                var reference = AnchorReference;
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        /// <summary>The rectangle in local space: its size follows the anchors and size delta, its origin the pivot.</summary>
        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                var size = new Vector2(pr.width * (_anchorMax.x - _anchorMin.x) + sizeDelta.x,
                    pr.height * (_anchorMax.y - _anchorMin.y) + sizeDelta.y);
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }
    }
}
