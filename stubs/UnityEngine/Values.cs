// Engine stand-in: the engine's value types, maths and attributes that src/ uses.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        // A vector too short to have a direction normalizes to zero, as in the engine.
        public Vector2 normalized
        {
            get { return magnitude > 1e-5f ? this * (1.0f / magnitude) : new Vector2(0.0f, 0.0f); }
        }

        public static Vector2 operator +(Vector2 _a, Vector2 _b)
        {
            return new Vector2(_a.x + _b.x, _a.y + _b.y);
        }

        public static Vector2 operator -(Vector2 _a, Vector2 _b)
        {
            return new Vector2(_a.x - _b.x, _a.y - _b.y);
        }

        public static Vector2 operator *(Vector2 _a, float _f)
        {
            return new Vector2(_a.x * _f, _a.y * _f);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 1e-5f ? this * (1.0f / magnitude) : new Vector3(0.0f, 0.0f, 0.0f); }
        }

        public static Vector3 operator +(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        }

        public static Vector3 operator -(Vector3 _a, Vector3 _b)
        {
            return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        }

        public static Vector3 operator *(Vector3 _a, float _f)
        {
            return new Vector3(_a.x * _f, _a.y * _f, _a.z * _f);
        }

        public override string ToString()
        {
            return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This gives an all-zero struct with no components. Unity's identity instead has w = 1.
        /// </summary>
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);

        public static float Ceil(float _f)
        {
            return (float)Math.Ceiling(_f);
        }

        public static float Atan2(float _y, float _x)
        {
            return (float)Math.Atan2(_y, _x);
        }

        public static float Min(float _a, float _b)
        {
            return Math.Min(_a, _b);
        }

        public static float Sin(float _f)
        {
            return (float)Math.Sin(_f);
        }
    }

    /// <summary>
    /// This stub holds only LeftShift, which has the value 0. Unity's KeyCode lists every key and
    /// gives LeftShift a different value.
    /// </summary>
    public enum KeyCode
    {
        LeftShift,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string _header)
        {
            header = _header;
        }
    }
}

namespace UnityEngine.UI
{
    // The scripts import this namespace without using it; across assemblies a namespace exists only
    // through a type.
    internal class Marker
    {
    }
}
