// Stand-in for the engine: transforms with parents; a child's world position and rotation follow its parent's.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting it keeps the local position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Unity's setter differs here: it keeps the world position and rotation and changes
            // the local ones instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            // Scale plays no part in this stub, while in Unity a parent's scale also stretches the
            // local offset.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>Turns the forward axis (z) toward the target, keeping the world's up.</summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double toDegrees = 180 / Math.PI;
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * toDegrees), (float)(Math.Atan2(d.x, d.z) * toDegrees), 0);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, pivot;
    }
}
