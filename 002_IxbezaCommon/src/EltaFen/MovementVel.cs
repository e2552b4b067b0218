/*
 * Holds the speed and acceleration settings of one motion. These are the line and orientation
 * speeds of the arm, the line and rotary speeds of the external axes, and the line and orientation
 * accelerations. The setters store values without checks. Equality compares all six values, while
 * ToString shows only the four speeds.
 */
using Newtonsoft.Json;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 运动速度
    /// 表示速度时，分为角度和坐标的速度
    /// 系统内的单位是deg/s 和 mm/s
    /// </summary>
    public class MovementVel
    {
        /// <summary>
        /// 直线速度加速度
        /// </summary>
        public double LineAcc
 
        {
            get => lineAcc;
            set
            {
                lineAcc = value;
            }
        }

        /// <summary>
        /// 角度速度加速度
        /// </summary>
        public double OriAcc
        {
            get => oriAcc;
            set
            {
                oriAcc = value;
            }
        }

        /// <summary>
        /// 直线速度
        /// </summary>
        public double LineVel
        {
            get => linevel;
            set
            {
                linevel = value;
            }
        }

        /// <summary>
        /// 角度速度
        /// </summary>
        public double OriVel_deg_s
        {
            get => orivel_deg_s;
            set
            {
                orivel_deg_s = value;
            }
        }

        /// <summary>
        /// 直线电动轴速度
        /// </summary>
        public double EALineVel
        {
            get => ealinevel;
            set
            {
                ealinevel = value;
            }
        }

        /// <summary>
        /// 角度电动轴速度
        /// </summary>
        public double EAOriVel
        {
            get => eaorivel;
            set
            {
                eaorivel = value;
            }
        }

        /// <summary>
        /// All values start at 0, which is what the parameterless constructor leaves in place.
        /// </summary>
        double linevel = 0;
        double orivel_deg_s = 0;
        double ealinevel = 0;
        double eaorivel = 0;

        double lineAcc = 0;
        double oriAcc = 0;

        /// <summary>
        /// 构造新的速度
        /// </summary>
        /// <param name="linevel"></param>
        /// <param name="orivel"></param>
        /// <param name="ealinevel"></param>
        /// <param name="eaorivel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MovementVel(
            double linevel,
            double orivel,
            double ealinevel,
            double eaorivel,
            double lineAcc,
            double oriAcc)
        {
            // Speeds go through the property setters while accelerations are written to the fields
            // directly; the effect is the same, since the setters only assign.
            this.LineVel = linevel;
            this.OriVel_deg_s = orivel;
            this.EALineVel = ealinevel;
            this.EAOriVel = eaorivel;

            this.lineAcc = lineAcc;
            this.oriAcc = oriAcc;
        }

        /// <summary>
        /// 构造新的速度
        /// </summary>
        /// <param name="linevel"></param>
        /// <param name="orivel"></param>
        /// <param name="ealinevel"></param>
        /// <param name="eaorivel"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MovementVel(
            double linevel,
            double orivel,
            double ealinevel,
            double eaorivel)
        {
            // This overload leaves LineAcc and OriAcc at 0, so the result does not Equal a
            // six-argument instance with non-zero accelerations.
            this.LineVel = linevel;
            this.OriVel_deg_s = orivel;
            this.EALineVel = ealinevel;
            this.EAOriVel = eaorivel;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MovementVel()
        {
        }

        /// <summary>
        /// 获得哈希码
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Every instance returns the same hash, which stays consistent with Equals while the
            // values remain mutable; hash lookups then fall back to Equals for each entry.
            return 1;
        }

        /// <summary>
        /// 字符串显示
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Accelerations are left out, so two unequal instances can print the same text.
            return $"LineVel{{{this.LineVel}}} OriVel{{{this.OriVel_deg_s}}} EALinVel{{{this.EALineVel}}} EAOriVel{{{this.EAOriVel}}}";
        }

        /// <summary>
        /// 是否相等
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Uses exact double comparison, so 100 and 100.0000001 differ; the type pattern makes
            // null or any other type return false.
            return obj is MovementVel v && v.LineVel == LineVel && v.OriVel_deg_s == OriVel_deg_s && v.EALineVel == EALineVel && v.EAOriVel == EAOriVel && v.LineAcc == LineAcc && v.OriAcc == OriAcc;
        }
    }
}
