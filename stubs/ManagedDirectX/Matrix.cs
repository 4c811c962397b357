// Stand-in for Managed DirectX 1.1's Microsoft.DirectX (Matrix, Vector2), which no registry serves.
// The arithmetic is real and is handed on to System.Numerics.Matrix4x4, whose row-vector
// convention is the one Direct3D uses.
using System.Numerics;

namespace Microsoft.DirectX
{
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        private Matrix4x4 ToNumerics()
        {
            return new Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
        }

        private static Matrix FromNumerics(Matrix4x4 m)
        {
            Matrix r;
            r.M11 = m.M11; r.M12 = m.M12; r.M13 = m.M13; r.M14 = m.M14;
            r.M21 = m.M21; r.M22 = m.M22; r.M23 = m.M23; r.M24 = m.M24;
            r.M31 = m.M31; r.M32 = m.M32; r.M33 = m.M33; r.M34 = m.M34;
            r.M41 = m.M41; r.M42 = m.M42; r.M43 = m.M43; r.M44 = m.M44;
            return r;
        }

        public static Matrix Translation(float x, float y, float z)
        {
            return FromNumerics(Matrix4x4.CreateTranslation(x, y, z));
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            return FromNumerics(Matrix4x4.CreateScale(x, y, z));
        }

        public static Matrix RotationY(float angle)
        {
            return FromNumerics(Matrix4x4.CreateRotationY(angle));
        }

        public static Matrix Multiply(Matrix left, Matrix right)
        {
            return FromNumerics(left.ToNumerics() * right.ToNumerics());
        }

        public static Matrix Invert(Matrix source)
        {
            Matrix4x4 inverted;
            Matrix4x4.Invert(source.ToNumerics(), out inverted);
            return FromNumerics(inverted);
        }

        public static Matrix operator *(Matrix left, Matrix right)
        {
            return Multiply(left, right);
        }
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }
    }
}
