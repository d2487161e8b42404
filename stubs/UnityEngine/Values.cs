// A plain stand-in for the game engine's value types, not the engine: only what the scripts in
// src/ call.
using System;

namespace UnityEngine
{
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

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

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        /// <summary>Turns about z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(Vector3 degrees)
        {
            Vector3 half = degrees * (float)(Math.PI / 360);
            float cx = (float)Math.Cos(half.x), sx = (float)Math.Sin(half.x);
            float cy = (float)Math.Cos(half.y), sy = (float)Math.Sin(half.y);
            float cz = (float)Math.Cos(half.z), sz = (float)Math.Sin(half.z);
            return new Quaternion
            {
                x = cy * sx * cz + sy * cx * sz,
                y = sy * cx * cz - cy * sx * sz,
                z = cy * cx * sz - sy * sx * cz,
                w = cy * cx * cz + sy * sx * sz,
            };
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

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    /// <summary>The camera is orthographic here, so only the origin is kept.</summary>
    public struct Ray
    {
        /// <summary>
        /// Unity's Ray also carries a direction; this stub keeps only the origin.
        /// </summary>
        public Vector3 origin;
    }
}
