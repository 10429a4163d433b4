// Stand-in for Unity's Transform and RectTransform: the hierarchy and plain position values
// (a child's world position is its parent's plus its local one; nothing is laid out or drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, System.Collections.IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentValue;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value, true);
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public System.Collections.IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // World position here is only the sum of local positions up the chain, whereas Unity
            // also applies each parent's rotation and scale.
            get => parentValue == null ? localPosition : parentValue.position + localPosition;
            set => localPosition = parentValue == null ? value : value - parentValue.position;
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            // Stores the world rotation as the local one and ignores the parent's rotation,
            // whereas Unity converts it into the parent's space.
            set => localRotation = value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays) => SetParent(parent, worldPositionStays, false);

        internal void SetParent(Transform parent, bool worldPositionStays, bool destroying)
        {
            var world = position;
            var before = destroying ? null : gameObject.ActiveSnapshot();
            parentValue?.children.Remove(this);
            parentValue = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
            if (before != null)
            {
                // Moving under an inactive (or active) parent wakes or disables as SetActive would.
                gameObject.Reconcile(before);
            }
        }

        public void SetSiblingIndex(int index)
        {
            if (parentValue == null)
            {
                return;
            }
            parentValue.children.Remove(this);
            parentValue.children.Insert(System.Math.Min(index, parentValue.children.Count), this);
        }

        /// <summary>
        /// Matches direct children by exact name only, whereas Unity's Find also accepts
        /// slash-separated paths to deeper descendants.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (var child in children)
            {
                if (child.gameObject.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        /// <summary>Hands this transform's place and values to its replacement (AddComponent of RectTransform).</summary>
        internal void MoveTo(Transform other)
        {
            other.gameObject = gameObject;
            CopyTo(other);
            if (parentValue != null)
            {
                parentValue.children[parentValue.children.IndexOf(this)] = other;
                other.parentValue = parentValue;
            }
            foreach (var child in children)
            {
                child.parentValue = other;
                other.children.Add(child);
            }
        }

        internal virtual void CopyTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// Only height is filled in, whereas Unity computes the whole rect from anchors, pivot and
        /// size.
        /// </summary>
        public Rect rect => new Rect { height = sizeDelta.y };

        internal override void CopyTo(Transform other)
        {
            base.CopyTo(other);
            if (other is RectTransform r)
            {
                r.sizeDelta = sizeDelta;
                r.offsetMin = offsetMin;
                r.offsetMax = offsetMax;
            }
        }
    }
}
