/*
 * Formats linear (LIN) and point-to-point (PTP) commands as text, with poses built as
 * Pos_XYZ_Euler_ZYX_KUKA values. xYZABC converts the inherited TargetPlaneMatrix. xYZABCForFile
 * converts TargetPlaneMatrixForFile, the target derived from FileTCP. ToString and PoseToString
 * use the first and PoseToStringForFile uses the second, each overriding the base MoveCommand pose
 * text, which holds only X, Y and Z.
 */
using MyMath;
using Rhino.Geometry;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 机器人运动直线命令
    /// </summary>
    public class LineCommandKUKA : LineCommand
    {
        /// <summary>
        /// 写入KUKA机器人末端法兰 xyzabc
        /// </summary>
        public virtual Pos_XYZ_Euler_ZYX_KUKA xYZABC => new Pos_XYZ_Euler_ZYX_KUKA(this.TargetPlaneMatrix);
       

        /// <summary>
        /// 返回工件坐标系和工具坐标系转换（带前缀的机器人TCP坐标系）
        /// </summary>
        public virtual Pos_XYZ_Euler_ZYX_KUKA xYZABCForFile
        {
            get
            {
                // Rebuilt on each read from FileTCP, which applies the inverse external-axis and
                // user-frame transforms to RawTCP.
                return new Pos_XYZ_Euler_ZYX_KUKA(this.TargetPlaneMatrixForFile);
            }
        }

        /// <summary>
        /// 返回机器人直线运动命令的字符串（FUCore格式）
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Writes Turn, then the whole MovementVel text (all four speeds, not just the line
            // speed) between splitter values, then the zone index in square brackets.
            return $"LIN {{POS: {xYZABC.ToString()}, TURN:{Turn}}} C_DIS{splitter}{MoveVel}{splitter}Z_INDEX:[{ZoneData}]";
        }

        /// <summary>
        /// 返回机器人姿态的字符串
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string PoseToString()
        {
            // Returns the full position and orientation, where the base version gives only the
            // translation.
            return xYZABC.ToString();
        }

        /// <summary>
        /// 返回机器人姿态的字符串（写入KUKA仿真文件方式）
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string PoseToStringForFile()
        {
            return xYZABCForFile.ToString();
        }
    }


    /// <summary>
    /// 机器人运动点到点命令
    /// </summary>
    public class PTPCommandKUKA : PTPCommand
    {
        /// <summary>
        /// KUKA机器人末端法兰 xyzabc
        /// </summary>
        public virtual Pos_XYZ_Euler_ZYX_KUKA xYZABC => new Pos_XYZ_Euler_ZYX_KUKA(this.TargetPlaneMatrix);
       

        /// <summary>
        /// 经过X和Z轴转换的TCP坐标系
        /// </summary>
        public virtual Pos_XYZ_Euler_ZYX_KUKA xYZABCForFile
        {
            get
            {
                return new Pos_XYZ_Euler_ZYX_KUKA(this.TargetPlaneMatrixForFile);
            }
        }

        
        /// <summary>
        /// 机器人PTP运动命令字符串（FUCore 格式）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Unlike the LIN text, the zone index here is wrapped in braces instead of square
            // brackets.
            return $"PTP {{POS: {xYZABC.ToString()}, TURN:{Turn}}} C_DIS{splitter}{MoveVel}{splitter}Z_INDEX{{{ZoneData}}}";
        }

        /// <summary>
        /// 机器人姿态的字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string PoseToString()
        {
            return xYZABC.ToString();
        }

        /// <summary>
        /// 机器人姿态的字符串 （写入KUKA仿真文件方式）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string PoseToStringForFile()
        {
            // Uses the file target, so the text can differ from PoseToString whenever an
            // external-axis or user-frame transform is set.
            return xYZABCForFile.ToString();
        }
    }
}
