// Stand-in for the Unity engine's maths: vectors, rotations, matrices and Mathf, handing the work
// on to System.Numerics. Leaves out every member the game's scripts do not call.
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Num.Vector3 N => new Num.Vector3(x, y, z);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
        public static float Magnitude(Vector3 v) => v.N.Length();
        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Num.Vector3.Lerp(a.N, b.N, System.Math.Clamp(t, 0, 1)));
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        Num.Quaternion N => new Num.Quaternion(x, y, z, w);
        public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);

        /// <summary>Degrees, applied around z, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion Inverse(Quaternion q) => new Quaternion(Num.Quaternion.Inverse(q.N));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(Num.Quaternion.Concatenate(b.N, a.N));
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Num.Vector3.Transform(v.N, q.N));
        internal Num.Matrix4x4 Matrix => Num.Matrix4x4.CreateFromQuaternion(N);
    }

    /// <summary>Column-vector convention as in the engine: A * B applies B first.</summary>
    public struct Matrix4x4
    {
        Num.Matrix4x4 m;
        Matrix4x4(Num.Matrix4x4 m) { this.m = m; }
        public static Matrix4x4 identity => new Matrix4x4(Num.Matrix4x4.Identity);
        public static Matrix4x4 Translate(Vector3 v) => new Matrix4x4(Num.Matrix4x4.CreateTranslation(v.N));
        public static Matrix4x4 Rotate(Quaternion q) => new Matrix4x4(q.Matrix);
        public static Matrix4x4 Scale(Vector3 v) => new Matrix4x4(Num.Matrix4x4.CreateScale(v.N));
        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new Matrix4x4(b.m * a.m);
        /// <summary>
        /// Read-only in this stub, while the engine's indexer can also be set; the swapped indices
        /// read the System.Numerics storage as the engine's row and column.
        /// </summary>
        public float this[int row, int column] => m[column, row];
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180f / System.MathF.PI;
        public const float Deg2Rad = System.MathF.PI / 180f;
        public static float Atan2(float y, float x) => System.MathF.Atan2(y, x);
        public static float Abs(float f) => System.MathF.Abs(f);
        /// <summary>
        /// System.Math.Clamp throws an ArgumentException when min is greater than max, while
        /// Unity's Mathf.Clamp does not throw and returns a value from its plain comparisons.
        /// </summary>
        public static int Clamp(int value, int min, int max) => System.Math.Clamp(value, min, max);
    }
}
