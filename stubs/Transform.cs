// Stand-in for Unity's Transform: positions and scales compose through the parents; rotations
// are kept as Euler angles and add up, without turning the children's positions.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }

        public Transform()
        {
            localRotation = Quaternion.identity;
            localScale = Vector3.one;
        }

        public Transform parent
        {
            get { return mParent; }
        }

        // Links without keeping the world position.
        internal void Attach(Transform p)
        {
            if (mParent != null)
                mParent.children.Remove(this);
            mParent = p;
            if (p != null)
                p.children.Add(this);
        }

        internal void CopyTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
            t.mParent = mParent;
            if (mParent != null)
                mParent.children[mParent.children.IndexOf(this)] = t;
            t.children.AddRange(children);
            foreach (Transform child in children)
                child.mParent = t;
        }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Vector3 euler = eulerAngles;
            Vector3 scale = lossyScale;
            Attach(p);
            position = pos;
            eulerAngles = euler;
            localScale = p == null ? scale : Divide(scale, p.lossyScale);
            Engine.UpdateActive(gameObject);
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
            set { localPosition = mParent == null ? value : Divide(value - mParent.position, mParent.lossyScale); }
        }

        public Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { localEulerAngles = mParent == null ? value : value - mParent.eulerAngles; }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : Quaternion.Euler(mParent.eulerAngles + localEulerAngles); }
        }

        /// <summary>World up: (0, 1, 0) turned by z, then x, then y, as Unity orders Euler angles.</summary>
        public Vector3 up
        {
            get
            {
                Vector3 e = eulerAngles * (Mathf.PI / 180f);
                float x = -Mathf.Sin(e.z), y = Mathf.Cos(e.z);
                float y2 = y * Mathf.Cos(e.x), z2 = y * Mathf.Sin(e.x);
                return new Vector3(x * Mathf.Cos(e.y) + z2 * Mathf.Sin(e.y), y2, -x * Mathf.Sin(e.y) + z2 * Mathf.Cos(e.y));
            }
        }

        public void Rotate(Vector3 axis, float angle)
        {
            // Adds to the Euler angles, which matches Unity's quaternion rotation only when the
            // turn is about one axis.
            localEulerAngles = localEulerAngles + axis.normalized * angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Here this is simply the local x and y; in Unity it is measured from the anchors, so
            // the two agree only for centred anchors.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
