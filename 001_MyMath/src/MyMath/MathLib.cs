/*
 * Collects shared helpers: unit label strings and angle constants, number formatting and tolerance
 * checks, degree–radian conversion, and converters among Pos_XYZ_Euler_ZYX, RigidTransform, Frame,
 * System.Numerics Matrix4x4 and MathNet DenseMatrix. The pose converters go through GetRotation,
 * which writes the ZYX rotation and the position into a Matrix4x4 with translation in the fourth
 * column; the others then read its columns or rows. The reverse direction goes through
 * Euler_ZYX_deg, so both directions use R = Rz(A)·Ry(B)·Rx(C).
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MathNet.Numerics.LinearAlgebra.Single;
using System.Runtime.CompilerServices;
using System.Numerics;

namespace MyMath
{
    public static class MathLib
    {
        public static string unit_kgm2 = "kg m^2";
        public static string unit_kg = "kg";
        public static string unit_kg_m = "kg/m";
        public static string unit_kg_per_m3 = "kg/m^3";
        public static string unit_m3 = "m^3";

        public static string unit_Newton = "N";
        public static string unit_NewtonxMeter = "N/m";
        public static string unit_Newton_NewtonxMeter = "N:N//m";

        public static string unit_mm = "mm";
        public static string unit_m = "m";

        public static string unit_deg = "°";
        public static string unit_rad = "rad";

        public static string unit_deg_per_s2 = "°/s^2";
        public static string unit_m_per_s2 = "m/s^2";
        public static string unit_rad_per_s2 = "rad/s^2";
        public static string unit_mm_per_s2 = "mm/s^2";

        public static string unit_deg_per_s = "°/s";
        public static string unit_rad_per_s = "rad/s";
        public static string unit_mm_per_s = "mm/s";
        public static string unit_m_per_s = "m/s";

        public static string unit_deg_mm = "°/mm";
        public static string unit_rad_m = "rad/m";


        public static string unit_s = "s";
        public static string unit_ms = "ms";

        public static double HalfPi = Math.PI * 0.5;
        public static double HalfHalfPi = Math.PI * 0.25;

        public static readonly Vec3f OriPt = new Vec3f(0f, 0f, 0f);

        /// <summary>
        /// Rounds to f decimals (3 by default) through the double overload of Math.Round and
        /// formats with the current culture, so 1.23456f prints as 1.235.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStr(this float x, int f = 3)
        {
            return Math.Round(x, f).ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStr(this double x, int f = 3)
        {
            return Math.Round(x, f).ToString();
        }

        /// <summary>
        /// The comparison is strict: a difference exactly equal to threshold returns false, and a
        /// zero threshold makes every pair unequal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEqualTo(this double sourceNum, double targetNum, double threshold)
        {
            if (Math.Abs(sourceNum - targetNum) < threshold)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEqualTo(this float sourceNum, float targetNum, float threshold)
        {
            if (Math.Abs(sourceNum - targetNum) < threshold)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f Scale(this Vec3f v, float scale)
        {
            return new Vec3f(v.X * scale, v.Y * scale, v.Z * scale);
        }

        /// <summary>
        /// A strict test against e (0.001 by default): 0.0009 is near zero, but 0.001 is not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NearZero(float num, float e = 0.001f)
        {
            if (Math.Abs(num) < e)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Allocates a new 3×3 identity on each call, so a caller can keep or change the returned
        /// array without affecting other callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float[,] eye3()
        {
            var m = new float[3, 3];
            for (int i = 0; i < 3; i++)
            {
                m[i, i] = 1;
            }
            return m;
        }

        /// <summary>
        /// GetRotation fills the Matrix4x4 fields by row, and these arguments read them column by
        /// column (M11, M21, M31, M41, then M12 and so on). This matches the column-ordered
        /// RigidTransform constructor used throughout this library.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidTransform XYZABCToRigidTF(in Pos_XYZ_Euler_ZYX xYZABC)
        {
            xYZABC.GetRotation(out var result);
            return new RigidTransform(result.M11, result.M21, result.M31, result.M41,
                                      result.M12, result.M22, result.M32, result.M42,
                                      result.M13, result.M23, result.M33, result.M43,
                                      result.M14, result.M24, result.M34, result.M44);
        }

        /// <summary>
        /// The origin comes from TransVec, and the X and Y axes come from the first two columns of
        /// the rotation; the Frame constructor recomputes Z from them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Frame XYZABCToFrame(in Pos_XYZ_Euler_ZYX xYZABC)
        {
            xYZABC.GetRotation(out var result);

            return new Frame(xYZABC.TransVec, new Vec3f(result.M11, result.M21, result.M31), new Vec3f(result.M12, result.M22, result.M32));
        }

        /// <summary>
        /// Returns the same matrix as a row-major array, so [i, j] is row i, column j, with the
        /// position in column 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float[,] XYZABCToMatArray(in Pos_XYZ_Euler_ZYX xYZABC)
        {
            xYZABC.GetRotation(out var result);

            return new float[,] {
                    { result.M11,result.M12,result.M13,result.M14 },
                    { result.M21,result.M22,result.M23,result.M24 },
                    { result.M31,result.M32,result.M33,result.M34 },
                    { result.M41,result.M42,result.M43,result.M44 }
                };

        }

        /// <summary>
        /// Translation is read from column 3 of M, and the angles come from the rotation part via
        /// Euler_ZYX_deg. This inverts XYZABCToRigidTF, within the angle ranges that asin and atan2
        /// return.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Pos_XYZ_Euler_ZYX RigidTFToXYZABC(in RigidTransform tf)
        {
            Euler_ZYX_deg eulerangle = new Euler_ZYX_deg(tf);
            return new Pos_XYZ_Euler_ZYX(tf.M[0, 3], tf.M[1, 3], tf.M[2, 3], eulerangle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Pos_XYZ_Euler_ZYX FrameToXYZABC(in Frame fm)
        {
            var result = fm.GetTFRigid();
            Euler_ZYX_deg euler_ZYXDeg = new Euler_ZYX_deg(result);
            return new Pos_XYZ_Euler_ZYX(result.M[0, 3], result.M[1, 3], result.M[2, 3], euler_ZYXDeg);
        }

        /// <summary>
        /// Copies entries one to one, dm[i, j] into M(i+1)(j+1), without transposing;
        /// GetDenseMatrix does the reverse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix4x4 GetMatrix4x4(this DenseMatrix dm)
        {
            return new Matrix4x4(dm[0, 0], dm[0, 1], dm[0, 2], dm[0, 3],
                                dm[1, 0], dm[1, 1], dm[1, 2], dm[1, 3],
                                dm[2, 0], dm[2, 1], dm[2, 2], dm[2, 3],
                                dm[3, 0], dm[3, 1], dm[3, 2], dm[3, 3]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DenseMatrix GetDenseMatrix(this Matrix4x4 m)
        {
            return DenseMatrix.OfArray(new float[,] {
                                {m.M11, m.M12, m.M13, m.M14},
                                {m.M21, m.M22, m.M23, m.M24},
                                {m.M31, m.M32, m.M33, m.M34},
                                {m.M41, m.M42, m.M43, m.M44}
            });
        }

        /// <summary>
        /// Builds Rz(A)·Ry(B)·Rx(C) from the degree angles, with the same entries as
        /// Euler_ZYX_deg.RigidTF, and puts X, Y and Z in M14, M24 and M34. System.Numerics helpers
        /// such as Matrix4x4.Translation and Vector3.Transform look for translation in M41–M43 and
        /// treat vectors as rows, so they do not read this matrix the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetRotation(this Pos_XYZ_Euler_ZYX xYZABC, out Matrix4x4 m)
        {
            var euler = xYZABC.EularAngle;
            var cosA = Math.Cos(euler.A_deg.DegToRad());
            var sinA = Math.Sin(euler.A_deg.DegToRad());
            var cosB = Math.Cos(euler.B_deg.DegToRad());
            var sinB = Math.Sin(euler.B_deg.DegToRad());
            var cosC = Math.Cos(euler.C_deg.DegToRad());
            var sinC = Math.Sin(euler.C_deg.DegToRad());
            m = new System.Numerics.Matrix4x4(
                (float)(cosA * cosB),
                (float)(cosA * sinB * sinC - sinA * cosC),
                (float)(cosA * sinB * cosC + sinA * sinC),
                xYZABC.X,
                (float)(sinA * cosB),
                (float)(sinA * sinB * sinC + cosA * cosC),
                (float)(sinA * sinB * cosC - cosA * sinC),
                xYZABC.Y,
                (float)(-sinB),
                (float)(cosB * sinC),
                (float)(cosB * cosC),
                xYZABC.Z,
                0, 0, 0, 1);
        }

        /// <summary>
        /// The frame's X and Y axes are the unit X and Y vectors rotated by q, at a zero origin; Z
        /// follows from their cross product in the Frame constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetRotation(this System.Numerics.Quaternion q, out Frame f)
        {
            var origin = new Vec3f(0, 0, 0);
            var xAxis = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitX, q);
            var yAxis = System.Numerics.Vector3.Transform(System.Numerics.Vector3.UnitY, q);
            f = new Frame(origin, new Vec3f(xAxis.X, xAxis.Y, xAxis.Z), new Vec3f(yAxis.X, yAxis.Y, yAxis.Z));
        }

        /// <summary>
        /// Euclidean distance, computed in double and cast back to float.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float DistanceTo(this System.Numerics.Vector3 v, System.Numerics.Vector3 tv)
        {
            return (float)Math.Sqrt(Math.Pow(v.X - tv.X, 2) + Math.Pow(v.Y - tv.Y, 2) + Math.Pow(v.Z - tv.Z, 2));
        }

        /// <summary>
        /// Returns sin(a)·cos(b), with both angles in radians.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float SmallerAbs(float a, float b)
        {
            return (float)(Math.Sin(a) * Math.Cos(b));
        }

        /// <summary>
        /// Returns cos(a)·cos(b), with both angles in radians.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float LargerAbs(float a, float b)
        {
            return ((float)(Math.Cos(a) * Math.Cos(b)));
        }

        /// <summary>
        /// Computes π·d/180; for example, 90 gives about 1.5708.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float DegToRad(this float d)
        {
            return (float)(Math.PI * (d / 180.0f));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DegToRad(this double d)
        {
            return (Math.PI *( d / 180.0f));
        }

        /// <summary>
        /// Computes 180·r/π in double before casting; for example, π/2 gives 90.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float RadToDeg(this float r)
        {
            return (float)(180f * (r / Math.PI));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double RadToDeg(this double r)
        {
            return (180.0 * (r / Math.PI));
        }

        /// <summary>
        /// Builds the modified (Craig) Denavit–Hartenberg link transform
        /// RotX(alpha)·TransX(a)·RotZ(theta)·TransZ(d), with angles in degrees and lengths in the
        /// caller's unit. With a = alpha = d = 0 and theta = 90, it is a quarter turn about Z with
        /// no translation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidTransform CreateDHTransformCraig(float a, float alpha, float d, float theta)
        {
            var cosTheta = Math.Cos(theta.DegToRad());
            var sinTheta = Math.Sin(theta.DegToRad());
            var cosAlpha = Math.Cos(alpha.DegToRad());
            var sinAlpha = Math.Sin(alpha.DegToRad());

            var m00 = (float)(cosTheta);
            var m10 = (float)(sinTheta * cosAlpha);
            var m20 = (float)(sinTheta * sinAlpha);
            var m30 = (float)0;

            var m01 = (float)(-sinTheta);
            var m11 = (float)(cosTheta * cosAlpha);
            var m21 = (float)(cosTheta * sinAlpha);
            var m31 = (float)0;

            var m02 = (float)0;
            var m12 = (float)(-sinAlpha);
            var m22 = (float)(cosAlpha);
            var m32 = (float)0;

            // The translation column is (a, -sin(alpha)·d, cos(alpha)·d): the d offset runs along
            // the link's Z axis after that axis is tilted by alpha about X.
            var m03 = a;
            var m13 = (float)(-sinAlpha * d);
            var m23 = (float)(cosAlpha * d);
            var m33 = (float)1;

            return new RigidTransform(m00, m10, m20, m30, m01, m11, m21, m31, m02, m12, m22, m32, m03, m13, m23, m33);
        }

        /// <summary>
        /// Multiplies tf's matrix by the inverse of sf's matrix, in that order. When sf is WorldXY
        /// its matrix is the identity, so the result is tf's own transform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidTransform TFRigidOfFrame(Frame sf, Frame tf)
        {
            return tf.GetTFRigid() * sf.GetTFRigid().GetInverse();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressMessage("Style", "IDE0060:删除未使用的参数", Justification = "<挂起>")]
        internal static RigidTransform PoseToRigidTF(Pose pose)
        {
            return new RigidTransform();
        }

        /// <summary>
        /// Uses the position as the origin and the first two columns of Orientation as X and Y; the
        /// Frame constructor recomputes Z.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Frame GetFrame(Pose pose)
        {
            var m = pose.Orientation;
            return new Frame
            (
                new Vec3f(pose.Position.X, pose.Position.Y, pose.Position.Z),
               new Vec3f(m.M11, m.M21, m.M31),
               new Vec3f(m.M12, m.M22, m.M32)
            );
        }

        /// <summary>
        /// Goes through Euler angles: ToEuler converts q, the result is combined with the position,
        /// and XYZABCToRigidTF builds the transform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RigidTransform QuatPosToRigidTF(System.Numerics.Quaternion q, Vec3f pos)
        {
            var euler = q.ToEuler();

            return XYZABCToRigidTF(new Pos_XYZ_Euler_ZYX(pos.X, pos.Y, pos.Z, euler)); ;
        }

        /// <summary>
        /// Takes the same route as QuatPosToRigidTF, with the position given as separate
        /// coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static RigidTransform QuatXYZToRigidTF(System.Numerics.Quaternion q, float x, float y, float z)
        {
            var euler = q.ToEuler();

            return XYZABCToRigidTF(new Pos_XYZ_Euler_ZYX(x, y, z, euler)); ;
        }
    }
}
