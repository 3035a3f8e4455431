// Stand-in for Unity's UnityEngine: plain value types (no maths beyond what the project reads).

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Unity's Vector3.ToString rounds each component to a fixed number of decimals; this stub
        /// prints the default float formatting.
        /// </summary>
        public override string ToString()
        {
            return string.Format("({0}, {1}, {2})", x, y, z);
        }
    }

    // Holds Euler angles in degrees, not a real quaternion: new Quaternion() is no rotation.
    public struct Quaternion
    {
        private Vector3 angles;

        public Vector3 eulerAngles
        {
            get { return angles; }
        }

        // Transform.Rotate: adds the angles, each kept in 0..360.
        internal Quaternion Rotated(Vector3 eulers)
        {
            Quaternion q = new Quaternion();
            q.angles = new Vector3(Normalise(angles.x + eulers.x), Normalise(angles.y + eulers.y), Normalise(angles.z + eulers.z));
            return q;
        }

        private static float Normalise(float degrees)
        {
            float a = degrees % 360f;
            if (a < 0f)
            {
                a += 360f;
            }
            if (a >= 360f)
            {
                a -= 360f;
            }
            return a;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
