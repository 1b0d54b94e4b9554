// Stand-in for the Unity engine's Transform and RectTransform, with the UI layout reduced to
// anchors, pivot, size and position. Not the engine; only what the game's scripts and the
// example's scene call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Place of an object in the hierarchy and in the world.
    /// </summary>
    public abstract class Transform : Component
    {

        /// <summary>
        /// The parent, or null for a root.
        /// </summary>
        internal Transform parentTransform;

        /// <summary>
        /// Children in order.
        /// </summary>
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// World position of the pivot.
        /// </summary>
        public abstract Vector3 position { get; }

        /// <summary>
        /// Number of children.
        /// </summary>
        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Child at an index.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Moves this transform under a new parent, last among its children; with
        /// worldPositionStays the world position is kept, else the local placement.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 before = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            parent.children.Add(this);
            if (worldPositionStays)
            {
                Vector3 after = position;
                MoveBy(before.x - after.x, before.y - after.y);
            }
        }

        /// <summary>
        /// Moves the world position by a distance, keeping the parent.
        /// </summary>
        protected abstract void MoveBy(float x, float y);
    }

    /// <summary>
    /// Transform of a UI object: its rect follows its parent's rect through anchors and pivot.
    /// </summary>
    public class RectTransform : Transform
    {

        /// <summary>
        /// Lower-left and upper-right anchors, as fractions of the parent's rect.
        /// </summary>
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Pivot, as a fraction of the own rect.
        /// </summary>
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Size added to the span between the anchors.
        /// </summary>
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// Pivot's offset from its anchor point.
        /// </summary>
        public Vector2 anchoredPosition;

        /// <summary>
        /// World position of the pivot; a root's pivot stands at the origin.
        /// </summary>
        public override Vector3 position
        {
            get
            {
                GetRect(out Vector2 corner, out Vector2 size);
                return new Vector3(corner.x + size.x * pivot.x, corner.y + size.y * pivot.y, 0);
            }
        }

        /// <summary>
        /// World lower-left corner and size of the rect.
        /// </summary>
        internal void GetRect(out Vector2 corner, out Vector2 size)
        {
            if (!(parentTransform is RectTransform parent))
            {
                size = sizeDelta;
                corner = new Vector2(-size.x * pivot.x, -size.y * pivot.y);
                return;
            }
            parent.GetRect(out Vector2 parentCorner, out Vector2 parentSize);
            size = new Vector2(parentSize.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, parentSize.y * (anchorMax.y - anchorMin.y) + sizeDelta.y);
            float pivotX = parentCorner.x + parentSize.x * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x) + anchoredPosition.x;
            float pivotY = parentCorner.y + parentSize.y * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y) + anchoredPosition.y;
            corner = new Vector2(pivotX - size.x * pivot.x, pivotY - size.y * pivot.y);
        }

        /// <summary>
        /// Moves the pivot by a distance.
        /// </summary>
        protected override void MoveBy(float x, float y)
        {
            anchoredPosition = new Vector2(anchoredPosition.x + x, anchoredPosition.y + y);
        }
    }
}
