// Stand-in for the Unity engine: vectors, rotations and colours, written from what src/ calls.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 right => new(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            var d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>
    /// Unlike Unity's Quaternion, whose x, y, z and w are public fields, this one keeps its
    /// components hidden inside a System.Numerics quaternion.
    /// </summary>
    public struct Quaternion
    {
        readonly Numerics.Quaternion value;

        Quaternion(Numerics.Quaternion value) => this.value = value;

        /// <summary>
        /// identity is internal here, while Unity's is public.
        /// </summary>
        internal static Quaternion identity => new(Numerics.Quaternion.Identity);

        // Unity's order: about Z first, then X, then Y.
        public static Quaternion Euler(Vector3 euler) =>
            new(About(Vector3.up, euler.y) * About(Vector3.right, euler.x) * About(new Vector3(0, 0, 1), euler.z));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new(Numerics.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0f, 1f)));

        internal static Quaternion Inverse(Quaternion rotation) => new(Numerics.Quaternion.Inverse(rotation.value));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.value * b.value);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var rotated = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
            return new Vector3(rotated.X, rotated.Y, rotated.Z);
        }

        // Degrees in 0..360, undoing Euler's order.
        public Vector3 eulerAngles
        {
            get
            {
                var (x, y, z, w) = (value.X, value.Y, value.Z, value.W);
                return new Vector3(
                    Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f))),
                    Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
                    Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
            }
        }

        static Numerics.Quaternion About(Vector3 axis, float degrees) =>
            Numerics.Quaternion.CreateFromAxisAngle(new Numerics.Vector3(axis.x, axis.y, axis.z), degrees * Mathf.PI / 180);

        static float Degrees(float radians) => (radians * 180 / Mathf.PI % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Cos(float f) => MathF.Cos(f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) => (this.r, this.g, this.b, a) = (r, g, b, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}
