// Stand-in for the Unity engine's value types and helpers: Vector2, Vector3, Color, Mathf and
// Random. Not the engine; only what the game's scripts and the example's scene call.
namespace UnityEngine
{
    /// <summary>
    /// A 2D vector.
    /// </summary>
    public struct Vector2
    {

        /// <summary>
        /// Components.
        /// </summary>
        public float x, y;

        /// <summary>
        /// Makes a vector.
        /// </summary>
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Drops z.
        /// </summary>
        public static implicit operator Vector2(Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }
    }

    /// <summary>
    /// A 3D vector.
    /// </summary>
    public struct Vector3
    {

        /// <summary>
        /// Components.
        /// </summary>
        public float x, y, z;

        /// <summary>
        /// Makes a vector.
        /// </summary>
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Squared length.
        /// </summary>
        public float sqrMagnitude
        {
            get { return x * x + y * y + z * z; }
        }

        /// <summary>
        /// Difference.
        /// </summary>
        public static Vector3 operator -(Vector3 left, Vector3 right)
        {
            return new Vector3(left.x - right.x, left.y - right.y, left.z - right.z);
        }
    }

    /// <summary>
    /// A colour with alpha, each channel 0..1.
    /// </summary>
    public struct Color
    {

        /// <summary>
        /// Channels.
        /// </summary>
        public float r, g, b, a;

        /// <summary>
        /// Makes a colour.
        /// </summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Goes from one colour to another by t, clamped to 0..1.
        /// </summary>
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    /// <summary>
    /// Float helpers.
    /// </summary>
    public static class Mathf
    {

        /// <summary>
        /// Keeps a value between min and max.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        /// <summary>
        /// Largest integer not above the value.
        /// </summary>
        public static int FloorToInt(float value)
        {
            return (int)System.Math.Floor(value);
        }

        /// <summary>
        /// Absolute value.
        /// </summary>
        public static float Abs(float value)
        {
            return System.Math.Abs(value);
        }
    }

    /// <summary>
    /// Random numbers; the engine seeds them the same at each load, so a play can be repeated.
    /// </summary>
    public static class Random
    {

        /// <summary>
        /// The generator.
        /// </summary>
        internal static System.Random generator = new System.Random(0);

        /// <summary>
        /// A float from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1));
        }
    }
}
