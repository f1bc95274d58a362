// Stands in for the XNA Framework 4.0 maths and colour types, built on Windows Forms and System.Drawing.
using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Only addition, subtraction and equality exist in this stub; XNA's Vector2 also has scaling,
    /// length and many more members.
    /// </summary>
    public struct Vector2
    {
        public float X, Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector2 && this == (Vector2)obj; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode(); }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// A 4x4 matrix for row vectors, as in XNA: a point is multiplied from the left, so a * b applies a first.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        /// <summary>
        /// Identity is private in this stub, while XNA exposes Matrix.Identity publicly.
        /// </summary>
        static Matrix Identity { get { return new Matrix { M11 = 1, M22 = 1, M33 = 1, M44 = 1 }; } }

        public static Matrix CreateTranslation(Vector3 position)
        {
            Matrix m = Identity;
            m.M41 = position.X;
            m.M42 = position.Y;
            m.M43 = position.Z;
            return m;
        }

        public static Matrix CreateScale(float scale)
        {
            Matrix m = Identity;
            m.M11 = m.M22 = m.M33 = scale;
            return m;
        }

        public static Matrix CreateRotationZ(float radians)
        {
            Matrix m = Identity;
            m.M11 = m.M22 = (float)Math.Cos(radians);
            m.M12 = (float)Math.Sin(radians);
            m.M21 = -m.M12;
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.Cells(), y = b.Cells(), r = new float[16];
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    for (int k = 0; k < 4; k++)
                        r[row * 4 + column] += x[row * 4 + k] * y[k * 4 + column];
            return new Matrix
            {
                M11 = r[0], M12 = r[1], M13 = r[2], M14 = r[3], M21 = r[4], M22 = r[5], M23 = r[6], M24 = r[7],
                M31 = r[8], M32 = r[9], M33 = r[10], M34 = r[11], M41 = r[12], M42 = r[13], M43 = r[14], M44 = r[15]
            };
        }

        float[] Cells()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }
    }

    public struct Rectangle
    {
        public int X, Y, Width, Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public struct Color
    {
        internal System.Drawing.Color Value;

        /// <summary>
        /// This stub offers only White and CornflowerBlue and has no constructors, whereas XNA's
        /// Color has many named colours and constructors from channel values.
        /// </summary>
        public static Color White { get { return new Color { Value = System.Drawing.Color.White }; } }
        public static Color CornflowerBlue { get { return new Color { Value = System.Drawing.Color.CornflowerBlue }; } }
    }

    public static class MathHelper
    {
        public static float ToRadians(float degrees)
        {
            return degrees * (float)Math.PI / 180f;
        }
    }
}
