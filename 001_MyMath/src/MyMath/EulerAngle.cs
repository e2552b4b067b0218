/*
 * Stores three angles in degrees together with the order they apply in, and converts between that
 * form and a RigidTransform. Extraction from a transform switches on the order and reads the
 * rotation entries with asin and atan2. RigidTF hands the angles to Euler_XYZ_deg or
 * Euler_ZYX_deg. Only the XYZ and ZYX orders are handled.
 */
using System;
using System.Runtime.CompilerServices;

namespace MyMath
{
    [Serializable]
    public struct EulerAngle
    {
        public float A_deg;
        public float B_deg;
        public float C_deg;
        private EulerAngleOrder order;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EulerAngle(float a_deg, float b_deg, float c_deg, EulerAngleOrder order)
        {
            this.A_deg = a_deg;
            this.B_deg = b_deg;
            this.C_deg = c_deg;
            this.order = order;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EulerAngle(double a_deg, double b_deg, double c_deg, EulerAngleOrder order)
        {
            this.A_deg = (float)a_deg;
            this.B_deg = (float)b_deg;
            this.C_deg = (float)c_deg;
            this.order = order;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EulerAngle(in RigidTransform rtf, EulerAngleOrder order)
        {
            var a_rad = 0.0;
            var b_rad = 0.0;
            var c_rad = 0.0;
            switch (order)
            {
                // For XYZ, M[0,2] is sin B. When cos B ≠ 0, C = atan2(cos B·sin C, cos B·cos C)
                // comes from row 0, and A comes from M[1,2] and M[2,2]. At gimbal lock (|cos B| ≤
                // 1e-6) A and C cannot be separated, so C is set to 0. A is then read from M[1,0]
                // and M[1,1], and multiplying by sin B = ±1 fixes its sign.
                case EulerAngleOrder.XYZ:
                    {
                        b_rad = Math.Asin(rtf.M[0, 2]);
                        if (Math.Abs(Math.Cos(b_rad)) <= 1e-6) c_rad = 0;
                        else c_rad = Math.Atan2(-rtf.M[0, 1], rtf.M[0, 0]);
                        a_rad = Math.Abs(Math.Cos(b_rad)) <= 1e-6 ? Math.Atan2(rtf.M[0, 2] * rtf.M[1, 0], rtf.M[1, 1]) : Math.Atan2(-rtf.M[1, 2], rtf.M[2, 2]);
                        break;
                    }
                // For ZYX, M[2,0] is -sin B, C comes from row 2 and A from column 0. At gimbal
                // lock C is again 0, and A is taken from M[0,1] and M[1,1].
                case EulerAngleOrder.ZYX:
                    {
                        b_rad = Math.Asin(-rtf.M[2, 0]);

                        if (Math.Abs(Math.Cos(b_rad)) <= 1e-6) c_rad = 0;
                        else c_rad = Math.Atan2(rtf.M[2, 1], rtf.M[2, 2]);
                        a_rad = Math.Abs(Math.Cos(b_rad)) <= 1e-6 ? Math.Atan2(-rtf.M[0, 1], rtf.M[1, 1]) : Math.Atan2(rtf.M[1, 0], rtf.M[0, 0]);
                        break;
                    }
                // Any other order leaves all three angles at 0.
                default:
                    {
                        break;
                    }
            }
            this.A_deg = (float)a_rad.RadToDeg();
            this.B_deg = (float)b_rad.RadToDeg();
            this.C_deg = (float)c_rad.RadToDeg();
            if (Math.Abs(B_deg - 90f) < float.Epsilon)
            {
                this.C_deg = 0;
            }
            this.order = order;
        }

        public EulerAngleOrder Order
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.order;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.order = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"EulerAngle ({A_deg.ToStr()}, {B_deg.ToStr()}, {C_deg.ToStr()}), of order :{this.Order}";
        }

        public RigidTransform RigidTF
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (this.Order)
                {
                    case EulerAngleOrder.XYZ:
                        return new Euler_XYZ_deg(this.A_deg, this.B_deg, this.C_deg).RigidTF;
                    case EulerAngleOrder.ZYX:
                        return new Euler_ZYX_deg(this.A_deg, this.B_deg, this.C_deg).RigidTF;
                    // Orders other than XYZ and ZYX have no matrix form here and throw.
                    default:
                        throw new Exception();
                }
            }
        }
    }
}
