// Engine stand-in, not Unity: a transform hierarchy whose rotations carry Euler angles (a child's
// world angles are its parent's plus its own, which is exact for turns about one axis).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent => _parent;
        public Transform root => _parent == null ? this : _parent.root;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position; Quaternion r = rotation;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
            Host.Refresh(gameObject);
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : _parent.rotation.Unrotate(value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : Quaternion.Euler(_parent.rotation.eulerAngles + localRotation.eulerAngles);
            set => localRotation = _parent == null ? value : Quaternion.Euler(value.eulerAngles - _parent.rotation.eulerAngles);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            // The turn is added to the Euler angles, unlike Unity, which multiplies quaternions
            // (on the right for Self, on the left for World); the results agree only when both
            // turns are about one axis.
            if (relativeTo == Space.Self) localRotation = Quaternion.Euler(localRotation.eulerAngles + eulers);
            else rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
        }

        /// <summary>Turns the forward axis towards the point, keeping no roll.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d == Vector3.zero) return;
            float flat = System.MathF.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler(new Vector3(-System.MathF.Atan2(d.y, flat), System.MathF.Atan2(d.x, d.z), 0f) * (180f / System.MathF.PI));
        }

        /// <summary>Children get removed from the parent when they leave the scene.</summary>
        internal void Detach() => _parent?.children.Remove(this);
    }
}
