// Stands in for the Unity engine: UnityEngine.Vector4.
namespace UnityEngine
{
    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Vector4 zero { get { return new Vector4(0f, 0f, 0f, 0f); } }

        public static bool operator ==(Vector4 lhs, Vector4 rhs)
        {
            // Exact match here. Unity counts vectors within a squared distance of about 1e-10 as
            // equal.
            return lhs.x == rhs.x && lhs.y == rhs.y && lhs.z == rhs.z && lhs.w == rhs.w;
        }

        public static bool operator !=(Vector4 lhs, Vector4 rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Vector4 v && this == v;
        }

        public override int GetHashCode()
        {
            return (x, y, z, w).GetHashCode();
        }
    }
}
