/*
 * Stores a rotation as a unit axis and an angle in radians, and turns it into a quaternion. The
 * vector-and-angle constructor brings the angle into range and normalizes the axis. The quaternion
 * constructor normalizes its input and takes axis and angle from it after Calibrate. GetQuat
 * rebuilds a Quat from the stored pair.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    public struct Axis_Angle_rad
    {
        private Vec3f axis;
        private float angleRad;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Axis_Angle_rad(Vec3f axis, float angle_rad)
        {
            //Angle of rotation should be [-180, 180] deg = [-pi, pi] rad;
            float pi = (float)Math.PI;
            // Each pass moves an angle beyond ±π to its equivalent on the other side of zero, and
            // repeats for large inputs. 4 rad becomes -(2π − 4) ≈ -2.283. 10 rad becomes 3.717 and
            // then -2.566.
            while (true)
            {
                var sgn = Math.Sign(angle_rad);
                if (Math.Abs(angle_rad) > pi)
                {
                    angle_rad = -sgn * (2 * pi - Math.Abs(angle_rad));
                    continue;
                }
                break;
            }

            // A zero angle is no rotation at all, so the axis is fixed to unit X instead of
            // normalizing whatever vector was passed.
            if (Math.Abs(angle_rad - 0) < float.Epsilon)
            {
                this.axis = new Vec3f(1, 0, 0);
            }
            else
            {
                this.axis = axis.Normalized();
            }
            this.angleRad = angle_rad;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Axis_Angle_rad(Quat q)
        {
            Quat res = q.Normalized();

            // When Calibrate returns false, the axis falls back to unit X.
            if (res.Calibrate())
            {
                res.Axis = res.Axis.Normalized();
            }
            else
            {
                res.Axis = new Vec3f(1, 0, 0);
            }
            this.axis = res.Axis;
            this.angleRad = res.Angle_rad;
        }

        public Vec3f Axis
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.axis;
            }
            // The setters store values as given, without the wrapping and normalizing the
            // constructor does.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.axis = value;
            }
        }

        public float Angle_rad
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.angleRad;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.angleRad = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Quat GetQuat()
        {
            var axis = Axis;
            var angle_rad = Angle_rad;
            // A negative angle becomes the same rotation with a positive angle about the reversed
            // axis, so for wrapped angles the cos(θ/2) term is never negative. For example, -π/2
            // about +Z gives (0, 0, -0.707, 0.707), with cos(θ/2) passed last.
            if (angle_rad < 0)
            {
                angle_rad = -angle_rad;
                axis = -axis;
            }
            var cosA = Math.Cos(angle_rad / 2);
            var sinA = Math.Sin(angle_rad / 2);
            return new Quat((float)(axis.X * sinA), (float)(axis.Y * sinA), (float)(axis.Z * sinA), (float)cosA);
        }
    }
}
