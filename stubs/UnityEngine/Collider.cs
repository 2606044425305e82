// Stand-in for UnityEngine.Collider, SphereCollider, BoxCollider, CapsuleCollider and Rigidbody, part
// of the headless engine stand-in. bounds is the world axis-aligned box (position, rotation and lossy
// scale of the transform); Engine.Step uses it for OnTriggerEnter. Rigidbody only holds its values.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField]
        internal bool m_Enabled = true;
        [SerializeField]
        internal bool m_IsTrigger;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        /// <summary>
        /// This stub ignores whether the collider is enabled and whether its object is active.
        /// Unity's Collider.bounds is an empty box when the collider is disabled or its game object
        /// is inactive.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        internal static float MaxAbs(float a, float b)
        {
            return Math.Max(Math.Abs(a), Math.Abs(b));
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Center;
        [SerializeField]
        private float m_Radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = Math.Abs(m_Radius) * MaxAbs(MaxAbs(s.x, s.y), s.z);
                return new Bounds(transform.TransformPoint(m_Center), new Vector3(r, r, r) * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Center;
        [SerializeField]
        private Vector3 m_Size = Vector3.one;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public Vector3 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 h = m_Size * 0.5f;
                Bounds b = new Bounds(t.TransformPoint(m_Center - h), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
                    b.Encapsulate(t.TransformPoint(m_Center + corner));
                }
                return b;
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField]
        private Vector3 m_Center;
        [SerializeField]
        private float m_Radius = 0.5f;
        [SerializeField]
        private float m_Height = 2f;
        [SerializeField]
        private int m_Direction = 1;

        public Vector3 center
        {
            get { return m_Center; }
            set { m_Center = value; }
        }

        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                int d = Mathf.Clamp(m_Direction, 0, 2);
                float axisScale = Math.Abs(s[d]);
                float radiusScale = d == 0 ? MaxAbs(s.y, s.z) : d == 1 ? MaxAbs(s.x, s.z) : MaxAbs(s.x, s.y);
                float r = Math.Abs(m_Radius) * radiusScale;
                float half = Math.Max(Math.Abs(m_Height) * 0.5f * axisScale, r) - r;
                Vector3 axis = Vector3.zero;
                axis[d] = 1f;
                Vector3 worldAxis = t.rotation * axis * half;
                Vector3 c = t.TransformPoint(m_Center);
                Bounds b = new Bounds(c + worldAxis, Vector3.zero);
                b.Encapsulate(c - worldAxis);
                b.extents += new Vector3(r, r, r);
                return b;
            }
        }
    }

    public class Rigidbody : Component
    {
        [SerializeField]
        private bool m_IsKinematic;

        public Vector3 velocity { get; set; }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set { m_IsKinematic = value; }
        }
    }
}
