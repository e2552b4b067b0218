// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Geometry.Transform, a 4x4 matrix computing for real.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    [Serializable]
    public struct Transform : IEquatable<Transform>
    {
        public double M00 { get; set; }
        public double M01 { get; set; }
        public double M02 { get; set; }
        public double M03 { get; set; }
        public double M10 { get; set; }
        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M13 { get; set; }
        public double M20 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double M23 { get; set; }
        public double M30 { get; set; }
        public double M31 { get; set; }
        public double M32 { get; set; }
        public double M33 { get; set; }

        /// <summary>Diagonal transform with the given value on the diagonal.</summary>
        public Transform(double diagonalValue) : this()
        {
            M00 = M11 = M22 = M33 = diagonalValue;
        }

        public static Transform Identity => new Transform(1.0);
        public static Transform ZeroTransformation => new Transform(0.0);

        public double this[int row, int column]
        {
            get
            {
                switch (row * 4 + column)
                {
                    case 0: return M00; case 1: return M01; case 2: return M02; case 3: return M03;
                    case 4: return M10; case 5: return M11; case 6: return M12; case 7: return M13;
                    case 8: return M20; case 9: return M21; case 10: return M22; case 11: return M23;
                    case 12: return M30; case 13: return M31; case 14: return M32; case 15: return M33;
                    default: throw new IndexOutOfRangeException();
                }
            }
            set
            {
                switch (row * 4 + column)
                {
                    case 0: M00 = value; break; case 1: M01 = value; break; case 2: M02 = value; break; case 3: M03 = value; break;
                    case 4: M10 = value; break; case 5: M11 = value; break; case 6: M12 = value; break; case 7: M13 = value; break;
                    case 8: M20 = value; break; case 9: M21 = value; break; case 10: M22 = value; break; case 11: M23 = value; break;
                    case 12: M30 = value; break; case 13: M31 = value; break; case 14: M32 = value; break; case 15: M33 = value; break;
                    default: throw new IndexOutOfRangeException();
                }
            }
        }

        public bool IsValid
        {
            get
            {
                for (int i = 0; i < 16; i++)
                {
                    if (!RhinoMath.IsValidDouble(this[i / 4, i % 4])) return false;
                }
                return true;
            }
        }

        /// <summary>True when the 3x3 part is orthonormal with determinant +1 and the last row is (0, 0, 0, 1).</summary>
        public bool IsRotation
        {
            get
            {
                if (!IsValid || Math.Abs(M30) > 1e-9 || Math.Abs(M31) > 1e-9 || Math.Abs(M32) > 1e-9 || Math.Abs(M33 - 1) > 1e-9)
                {
                    return false;
                }
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        var d = this[0, i] * this[0, j] + this[1, i] * this[1, j] + this[2, i] * this[2, j];
                        if (Math.Abs(d - (i == j ? 1 : 0)) > 1e-6) return false;
                    }
                }
                return Determinant3x3() > 0;
            }
        }

        private double Determinant3x3()
        {
            return M00 * (M11 * M22 - M12 * M21) - M01 * (M10 * M22 - M12 * M20) + M02 * (M10 * M21 - M11 * M20);
        }

        public static Transform Multiply(Transform a, Transform b)
        {
            return a * b;
        }

        public static Transform Translation(Vector3d motion)
        {
            return Translation(motion.X, motion.Y, motion.Z);
        }

        public static Transform Translation(double dx, double dy, double dz)
        {
            var t = Identity;
            t.M03 = dx;
            t.M13 = dy;
            t.M23 = dz;
            return t;
        }

        public static Transform Scale(Point3d anchor, double scaleFactor)
        {
            var t = Identity;
            t.M00 = t.M11 = t.M22 = scaleFactor;
            t.M03 = anchor.X * (1 - scaleFactor);
            t.M13 = anchor.Y * (1 - scaleFactor);
            t.M23 = anchor.Z * (1 - scaleFactor);
            return t;
        }

        /// <summary>Rotation by angleRadians about the axis through rotationCenter (right-hand rule).</summary>
        public static Transform Rotation(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter)
        {
            if (!rotationAxis.Unitize())
            {
                return Identity;
            }
            double c = Math.Cos(angleRadians), s = Math.Sin(angleRadians), t = 1 - c;
            double x = rotationAxis.X, y = rotationAxis.Y, z = rotationAxis.Z;
            var r = Identity;
            r.M00 = t * x * x + c; r.M01 = t * x * y - s * z; r.M02 = t * x * z + s * y;
            r.M10 = t * x * y + s * z; r.M11 = t * y * y + c; r.M12 = t * y * z - s * x;
            r.M20 = t * x * z - s * y; r.M21 = t * y * z + s * x; r.M22 = t * z * z + c;
            var moved = r * rotationCenter;
            r.M03 = rotationCenter.X - moved.X;
            r.M13 = rotationCenter.Y - moved.Y;
            r.M23 = rotationCenter.Z - moved.Z;
            return r;
        }

        /// <summary>Rotation about rotationCenter that turns startDirection into endDirection.</summary>
        public static Transform Rotation(Vector3d startDirection, Vector3d endDirection, Point3d rotationCenter)
        {
            if (!startDirection.Unitize() || !endDirection.Unitize())
            {
                return Identity;
            }
            var axis = Vector3d.CrossProduct(startDirection, endDirection);
            var angle = Vector3d.VectorAngle(startDirection, endDirection);
            if (axis.Length < 1e-12)
            {
                if (startDirection * endDirection > 0) return Identity;
                axis = Math.Abs(startDirection.X) < 0.9 ? Vector3d.CrossProduct(startDirection, Vector3d.XAxis) : Vector3d.CrossProduct(startDirection, Vector3d.YAxis);
            }
            return Rotation(angle, axis, rotationCenter);
        }

        /// <summary>Maps plane0 onto plane1.</summary>
        public static Transform PlaneToPlane(Plane plane0, Plane plane1)
        {
            return FromPlane(plane1) * ToPlane(plane0);
        }

        private static Transform FromPlane(Plane p)
        {
            var t = Identity;
            t.M00 = p.XAxis.X; t.M01 = p.YAxis.X; t.M02 = p.ZAxis.X; t.M03 = p.Origin.X;
            t.M10 = p.XAxis.Y; t.M11 = p.YAxis.Y; t.M12 = p.ZAxis.Y; t.M13 = p.Origin.Y;
            t.M20 = p.XAxis.Z; t.M21 = p.YAxis.Z; t.M22 = p.ZAxis.Z; t.M23 = p.Origin.Z;
            return t;
        }

        private static Transform ToPlane(Plane p)
        {
            var t = Identity;
            var o = new Vector3d(p.Origin);
            t.M00 = p.XAxis.X; t.M01 = p.XAxis.Y; t.M02 = p.XAxis.Z; t.M03 = -(p.XAxis * o);
            t.M10 = p.YAxis.X; t.M11 = p.YAxis.Y; t.M12 = p.YAxis.Z; t.M13 = -(p.YAxis * o);
            t.M20 = p.ZAxis.X; t.M21 = p.ZAxis.Y; t.M22 = p.ZAxis.Z; t.M23 = -(p.ZAxis * o);
            return t;
        }

        /// <summary>Yaw about z, pitch about y, roll about x of a rotation R = Rz(yaw) Ry(pitch) Rx(roll).</summary>
        public bool GetYawPitchRoll(out double yaw, out double pitch, out double roll)
        {
            pitch = Math.Asin(Math.Max(-1.0, Math.Min(1.0, -M20)));
            if (Math.Abs(Math.Cos(pitch)) < 1e-12)
            {
                roll = 0;
                yaw = Math.Atan2(-M01, M11);
            }
            else
            {
                yaw = Math.Atan2(M10, M00);
                roll = Math.Atan2(M21, M22);
            }
            return IsRotation;
        }

        public bool TryGetInverse(out Transform inverseTransform)
        {
            var a = new double[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++) a[i, j] = this[i, j];
                a[i, i + 4] = 1;
            }
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++)
                {
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                }
                if (Math.Abs(a[pivot, col]) < 1e-14)
                {
                    inverseTransform = ZeroTransformation;
                    return false;
                }
                for (int j = 0; j < 8; j++)
                {
                    var tmp = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = tmp;
                }
                var p = a[col, col];
                for (int j = 0; j < 8; j++) a[col, j] /= p;
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    var f = a[r, col];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[col, j];
                }
            }
            inverseTransform = new Transform();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    inverseTransform[i, j] = a[i, j + 4];
            return true;
        }

        public static Transform operator *(Transform a, Transform b)
        {
            var r = new Transform();
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j] + a[i, 3] * b[3, j];
                }
            }
            return r;
        }

        public static Point3d operator *(Transform t, Point3d p)
        {
            var x = t.M00 * p.X + t.M01 * p.Y + t.M02 * p.Z + t.M03;
            var y = t.M10 * p.X + t.M11 * p.Y + t.M12 * p.Z + t.M13;
            var z = t.M20 * p.X + t.M21 * p.Y + t.M22 * p.Z + t.M23;
            var w = t.M30 * p.X + t.M31 * p.Y + t.M32 * p.Z + t.M33;
            if (w != 0 && w != 1)
            {
                x /= w; y /= w; z /= w;
            }
            return new Point3d(x, y, z);
        }

        public static Vector3d operator *(Transform t, Vector3d v)
        {
            return new Vector3d(t.M00 * v.X + t.M01 * v.Y + t.M02 * v.Z,
                                t.M10 * v.X + t.M11 * v.Y + t.M12 * v.Z,
                                t.M20 * v.X + t.M21 * v.Y + t.M22 * v.Z);
        }

        public static bool operator ==(Transform a, Transform b) => a.Equals(b);
        public static bool operator !=(Transform a, Transform b) => !a.Equals(b);

        public bool Equals(Transform other)
        {
            for (int i = 0; i < 16; i++)
            {
                if (this[i / 4, i % 4] != other[i / 4, i % 4]) return false;
            }
            return true;
        }

        public override bool Equals(object obj) => obj is Transform t && Equals(t);
        public override int GetHashCode() => M00.GetHashCode() ^ M11.GetHashCode() ^ M03.GetHashCode() ^ M13.GetHashCode() ^ M23.GetHashCode();

        public override string ToString()
        {
            var rows = new string[4];
            for (int i = 0; i < 4; i++)
            {
                rows[i] = string.Format(CultureInfo.InvariantCulture, "R{0}=({1},{2},{3},{4})", i, this[i, 0], this[i, 1], this[i, 2], this[i, 3]);
            }
            return string.Join(", ", rows);
        }
    }
}
