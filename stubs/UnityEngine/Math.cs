// Engine stand-in, not Unity: the value types the game's scripts use (Vector3, Quaternion carrying
// Euler angles, Color, Rect, LayerMask) and Random.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0f ? target : current + d * (maxDistanceDelta / m);
        }
    }

    /// <summary>Carries Euler angles in degrees, each kept in [0, 360) as Unity reports them.</summary>
    public struct Quaternion
    {
        const float Deg = MathF.PI / 180f;
        Vector3 angles;

        public Vector3 eulerAngles => angles;

        public static Quaternion Euler(Vector3 e) =>
            new Quaternion { angles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z)) };

        static float Wrap(float a) { a %= 360f; return a < 0f ? a + 360f : a; }

        /// <summary>Turns each angle the short way round, the whole turn by at most maxDegreesDelta.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            Vector3 turn = to.angles - from.angles;
            turn = new Vector3(ShortTurn(turn.x), ShortTurn(turn.y), ShortTurn(turn.z));
            float m = turn.magnitude;
            return m <= maxDegreesDelta ? to : Euler(from.angles + turn * (maxDegreesDelta / m));
        }

        /// <summary>A turn of a degrees taken the short way round, in [-180, 180).</summary>
        internal static float ShortTurn(float a) => (a % 360f + 540f) % 360f - 180f;

        /// <summary>Rotates about z, then x, then y, Unity's order.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v) =>
            Turn(Turn(Turn(v, 2, q.angles.z), 0, q.angles.x), 1, q.angles.y);

        internal Vector3 Unrotate(Vector3 v) => Turn(Turn(Turn(v, 1, -angles.y), 0, -angles.x), 2, -angles.z);

        static Vector3 Turn(Vector3 v, int axis, float degrees)
        {
            float c = MathF.Cos(degrees * Deg), s = MathF.Sin(degrees * Deg);
            if (axis == 0) return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
            if (axis == 1) return new Vector3(v.x * c + v.z * s, v.y, -v.x * s + v.z * c);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    /// <summary>A bit mask of layers: bit n set means layer n.</summary>
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => min < max ? source.Next(min, max) : min;
    }
}
