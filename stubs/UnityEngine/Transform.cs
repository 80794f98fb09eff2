// Stand-in for Unity's Transform and RectTransform: a parent/child tree with local position, rotation and
// scale. Only what src/ and the host call. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition
                : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value
                : Vector3.Unscale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // Only the world position is kept; Unity's worldPositionStays also keeps the world
            // rotation and scale.
            if (worldPositionStays) position = world;
            UnityStandIn.Engine.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
        public void SetSizeWithCurrentAnchors(Axis axis, float size) =>
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
    }

    public struct Rect
    {
        public float width, height;
    }
}
