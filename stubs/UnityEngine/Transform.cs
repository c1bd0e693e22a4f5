// Stands in for Unity's UnityEngine.Transform and UnityEngine.RectTransform: the place of an object
// in the hierarchy, its local position and scale (no rotation), and the UI rectangle.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The parent, children, position and scale of an object.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        private Transform parentTransform;
        private Vector3 localPos;
        private Vector3 localScl = Vector3.one;

        /// <summary>Set by any change of the transform; the game clears it when it likes.</summary>
        public bool hasChanged { get; set; } = true;

        /// <summary>The parent, or null at the root.</summary>
        public Transform parent => parentTransform;

        /// <summary>
        /// Moves it under a parent (null: the root) as the last child, keeping its local values; it
        /// gets its messages when that makes it active in the hierarchy, or OnDisable when inactive.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, null) || newParent.IsDestroyed)
            {
                newParent = null;
            }

            if (ReferenceEquals(newParent, parentTransform))
            {
                return;
            }

            GameObject go = gameObject;
            bool wasActive = go.activeInHierarchy;

            parentTransform?.Children.Remove(this);
            parentTransform = newParent;
            parentTransform?.Children.Add(this);
            Engine.Reroot(go, parentTransform == null);
            hasChanged = true;

            bool isActive = go.activeInHierarchy;
            if (!wasActive && isActive)
            {
                Engine.Activate(go);
            }
            else if (wasActive && !isActive)
            {
                Engine.Deactivate(go);
            }
        }

        /// <summary>Puts a child under it with no message, for a copy being built.</summary>
        internal void AdoptRaw(Transform child)
        {
            child.parentTransform = this;
            Children.Add(child);
        }

        /// <summary>The number of children.</summary>
        public int childCount => Children.Count;

        /// <summary>The child at that index.</summary>
        public Transform GetChild(int index) => Children[index];

        /// <summary>Its index among its parent's children.</summary>
        public int GetSiblingIndex() => parentTransform == null ? Engine.RootIndex(gameObject) : parentTransform.Children.IndexOf(this);

        /// <summary>Moves it to that index among its parent's children.</summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
            {
                return;
            }

            List<Transform> siblings = parentTransform.Children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
            hasChanged = true;
        }

        /// <summary>Finds a child by path ("A/B"), inactive ones too, trying every child of each name in turn.</summary>
        public Transform Find(string path)
        {
            return FindPath(this, path.Split('/'), 0, false);
        }

        internal static Transform FindPath(Transform from, string[] parts, int index, bool activeOnly)
        {
            if (index == parts.Length)
            {
                return from;
            }

            foreach (Transform child in from.Children)
            {
                if (child.name == parts[index] && (!activeOnly || child.gameObject.activeSelf))
                {
                    Transform found = FindPath(child, parts, index + 1, activeOnly);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }

        /// <summary>The position relative to the parent.</summary>
        public Vector3 localPosition
        {
            get => localPos;
            set
            {
                localPos = value;
                hasChanged = true;
            }
        }

        /// <summary>The scale relative to the parent.</summary>
        public Vector3 localScale
        {
            get => localScl;
            set
            {
                localScl = value;
                hasChanged = true;
            }
        }

        /// <summary>The world position: the local positions of it and its parents added up.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.position + localPos;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
    }

    /// <summary>A transform with a UI rectangle: size, anchors and pivot.</summary>
    public sealed class RectTransform : Transform
    {
        private Vector2 size = new Vector2(100f, 100f);
        private Vector2 min = new Vector2(0.5f, 0.5f);
        private Vector2 max = new Vector2(0.5f, 0.5f);
        private Vector2 pivotPoint = new Vector2(0.5f, 0.5f);

        /// <summary>The size of the rectangle.</summary>
        public Vector2 sizeDelta
        {
            get => size;
            set
            {
                size = value;
                hasChanged = true;
            }
        }

        /// <summary>The lower left anchor.</summary>
        public Vector2 anchorMin
        {
            get => min;
            set
            {
                min = value;
                hasChanged = true;
            }
        }

        /// <summary>The upper right anchor.</summary>
        public Vector2 anchorMax
        {
            get => max;
            set
            {
                max = value;
                hasChanged = true;
            }
        }

        /// <summary>The point the rectangle is placed and scaled about, (0.5, 0.5) by default.</summary>
        public Vector2 pivot
        {
            get => pivotPoint;
            set
            {
                pivotPoint = value;
                hasChanged = true;
            }
        }

        /// <summary>The local x and y.</summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>The local position.</summary>
        public Vector3 anchoredPosition3D
        {
            get => localPosition;
            set => localPosition = value;
        }

        /// <summary>The rectangle about the pivot, from sizeDelta.</summary>
        public Rect rect => new Rect(-pivotPoint.x * size.x, -pivotPoint.y * size.y, size.x, size.y);
    }
}
