// Stand-in for the Unity engine: vectors, rotation, rect, colour, offsets and Mathf.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A 2D vector.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        /// <summary>
        /// X component.
        /// </summary>
        public float x;

        /// <summary>
        /// Y component.
        /// </summary>
        public float y;

        /// <summary>
        /// Makes a vector.
        /// </summary>
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Component 0 (x) or 1 (y).
        /// </summary>
        public float this[int index]
        {
            get => index == 0 ? x : y;
            set
            {
                if (index == 0)
                {
                    x = value;
                }
                else
                {
                    y = value;
                }
            }
        }

        /// <summary>
        /// (0, 0).
        /// </summary>
        public static Vector2 zero => new Vector2(0, 0);

        /// <summary>
        /// (1, 1).
        /// </summary>
        public static Vector2 one => new Vector2(1, 1);

        /// <summary>
        /// Component-wise product.
        /// </summary>
        public static Vector2 Scale(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);

        /// <summary>
        /// Sum.
        /// </summary>
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        /// <summary>
        /// Difference.
        /// </summary>
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

        /// <summary>
        /// Scaled vector.
        /// </summary>
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        /// <summary>
        /// Divided vector.
        /// </summary>
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

        /// <summary>
        /// Approximately equal, as Unity compares vectors.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 9.99999944E-11f;

        /// <summary>
        /// Not approximately equal.
        /// </summary>
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);

        /// <inheritdoc />
        public override bool Equals(object other) => other is Vector2 v && x == v.x && y == v.y;

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(x, y);
    }

    /// <summary>
    /// A 3D vector.
    /// </summary>
    [Serializable]
    public struct Vector3
    {
        /// <summary>
        /// X component.
        /// </summary>
        public float x;

        /// <summary>
        /// Y component.
        /// </summary>
        public float y;

        /// <summary>
        /// Z component.
        /// </summary>
        public float z;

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
        /// Component 0 (x), 1 (y) or 2 (z).
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        /// <summary>
        /// (0, 0, 0).
        /// </summary>
        public static Vector3 zero => new Vector3(0, 0, 0);

        /// <summary>
        /// (1, 1, 1).
        /// </summary>
        public static Vector3 one => new Vector3(1, 1, 1);

        /// <summary>
        /// (0, 1, 0).
        /// </summary>
        public static Vector3 up => new Vector3(0, 1, 0);

        /// <summary>
        /// Distance between two points.
        /// </summary>
        public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        /// <summary>
        /// Component-wise product.
        /// </summary>
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        /// <summary>
        /// Sum.
        /// </summary>
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        /// <summary>
        /// Difference.
        /// </summary>
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        /// <summary>
        /// Scaled vector.
        /// </summary>
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        /// <inheritdoc />
        public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;

        /// <inheritdoc />
        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }

    /// <summary>
    /// A rotation; the stand-in keeps its Euler angles.
    /// </summary>
    [Serializable]
    public struct Quaternion
    {
        internal Vector3 _euler;

        internal Quaternion(Vector3 euler)
        {
            _euler = euler;
        }

        /// <summary>
        /// No rotation.
        /// </summary>
        public static Quaternion identity => default;

        /// <summary>
        /// The rotation as Euler angles in degrees, each from 0 to 360.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(Angle(_euler.x), Angle(_euler.y), Angle(_euler.z));

        private static float Angle(float degrees) => (degrees % 360 + 360) % 360;
    }

    /// <summary>
    /// A rectangle: position of its lower left corner and size.
    /// </summary>
    [Serializable]
    public struct Rect
    {
        /// <summary>
        /// Makes a rectangle.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            position = new Vector2(x, y);
            size = new Vector2(width, height);
        }

        /// <summary>
        /// The lower left corner.
        /// </summary>
        public Vector2 position { get; }

        /// <summary>
        /// Width and height.
        /// </summary>
        public Vector2 size { get; }
    }

    /// <summary>
    /// An RGBA colour; the stand-in keeps no channels, as nothing reads them.
    /// </summary>
    [Serializable]
    public struct Color
    {
    }

    /// <summary>
    /// Offsets of the four edges of a rect.
    /// </summary>
    [Serializable]
    public class RectOffset
    {
        /// <summary>
        /// Left offset.
        /// </summary>
        public int left { get; }

        /// <summary>
        /// Right offset.
        /// </summary>
        public int right { get; }

        /// <summary>
        /// Top offset.
        /// </summary>
        public int top { get; set; }

        /// <summary>
        /// Bottom offset.
        /// </summary>
        public int bottom { get; set; }
    }

    /// <summary>
    /// Float maths.
    /// </summary>
    public static class Mathf
    {
        /// <summary>
        /// <paramref name="value"/> limited to [min, max].
        /// </summary>
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// <paramref name="value"/> limited to [min, max].
        /// </summary>
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;

        /// <summary>
        /// <paramref name="value"/> limited to [0, 1].
        /// </summary>
        public static float Clamp01(float value) => Clamp(value, 0, 1);

        /// <summary>
        /// Absolute value.
        /// </summary>
        public static float Abs(float f) => Math.Abs(f);

        /// <summary>
        /// 1 for zero or more, else -1.
        /// </summary>
        public static float Sign(float f) => f >= 0 ? 1 : -1;

        /// <summary>
        /// <paramref name="f"/> raised to <paramref name="p"/>.
        /// </summary>
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);

        /// <summary>
        /// From <paramref name="a"/> to <paramref name="b"/> by <paramref name="t"/> limited to [0, 1].
        /// </summary>
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        /// <summary>
        /// Moves towards <paramref name="target"/> like a critically damped spring that takes about <paramref name="smoothTime"/> seconds.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float maxChange = maxSpeed * smoothTime;
            float change = Clamp(current - target, -maxChange, maxChange);
            float temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            float output = current - change + (change + temp) * exp;
            if (target - current > 0 == output > target)
            {
                output = target;
                currentVelocity = (output - target) / deltaTime;
            }

            return output;
        }
    }
}
