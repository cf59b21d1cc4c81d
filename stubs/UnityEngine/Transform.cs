// Stand-in for UnityEngine.Transform (the Unity engine is not available here): the hierarchy and
// its position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 m_localPosition;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = Vector3.one;
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }

        public Vector3 position
        {
            get => parent == null ? m_localPosition : parent.transformPoint(m_localPosition);
            set => m_localPosition = parent == null ? value : parent.inverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? m_localRotation : parent.rotation * m_localRotation;
            set => m_localRotation = parent == null ? value : Quaternion.inverse(parent.rotation) * value;
        }

        /// <summary>The scale in the world, rotation left aside.</summary>
        internal Vector3 lossyScale => parent == null ? m_localScale : Vector3.Scale(parent.lossyScale, m_localScale);

        private Vector3 transformPoint(Vector3 p)
        {
            Vector3 q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return parent == null ? q : parent.transformPoint(q);
        }

        private Vector3 inverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.inverse(m_localRotation) * ((parent == null ? p : parent.inverseTransformPoint(p)) - m_localPosition);
            return new Vector3(divide(q.x, m_localScale.x), divide(q.y, m_localScale.y), divide(q.z, m_localScale.z));
        }

        private static float divide(float a, float b) => b == 0 ? 0 : a / b;

        /// <summary>Moves this under a new parent, keeping its world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                Engine.roots.Remove(this);
            }
            parent = newParent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            else
            {
                Engine.roots.Add(this);
            }
            // Only position and rotation are put back: localScale is left as it was, so the world
            // scale changes under a scaled parent, while Unity's SetParent also adjusts the local
            // scale to keep it.
            position = p;
            rotation = r;
        }

        public void Rotate(float x, float y, float z) => m_localRotation = m_localRotation * Quaternion.Euler(x, y, z);

        public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        internal void copyFrom(Transform source, Transform newParent)
        {
            m_localPosition = source.m_localPosition;
            m_localRotation = source.m_localRotation;
            m_localScale = source.m_localScale;
            if (newParent != null)
            {
                Engine.roots.Remove(this);
                parent = newParent;
                newParent.children.Add(this);
            }
        }
    }
}
