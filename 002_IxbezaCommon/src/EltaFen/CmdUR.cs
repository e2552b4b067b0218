/*
 * Wraps linear and point-to-point commands so their targets come out as URPose values. P converts
 * the inherited TargetPlaneMatrix and PForFile converts the FileTCP-based
 * TargetPlaneMatrixForFile, and both are recomputed on each read. ToString prints the class name
 * and the file pose.
 */
using MyMath;
using Rhino.Geometry;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 机器人直线运动命令
    /// </summary>
    public class LineCommandUR : LineCommand
    {
        /// <summary>
        /// 机器人的XYZABC坐标
        /// </summary>
        public virtual URPose P => new URPose( this.TargetPlaneMatrix);
      

        /// <summary>
        /// 经过工件坐标系和工具坐标系转换（带前缀机器人的TCP坐标系）
        /// </summary>
        public virtual URPose PForFile
        {
            get
            {
                // The file pose starts from RawTCP and applies the inverse external-axis and
                // user-frame transforms, whereas P multiplies RawTCP by the world and work-object
                // matrices.
                return new URPose( this.TargetPlaneMatrixForFile);
            }
        }

        /// <summary>
        /// 机器人的工具坐标系
        /// </summary>
        public virtual Matrix userMx { get; set; } = new Matrix(Transform.Identity);
        Matrix targetMx;


        /// <summary>
        /// 机器人直线运动命令
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Uses PForFile rather than P, giving text such as "LineCommandUR-<pose>" with no
            // speed or zone data.
            return $"{this.GetType().Name}-{PForFile.ToString()}";
        }
    }

    /// <summary>
    /// 机器人点到点运动命令
    /// </summary>
    public class PTPCommandUR : PTPCommand
    {
        /// <summary>
        /// 机器人的XYZABC坐标
        /// </summary>
        public virtual URPose P => new URPose( this.TargetPlaneMatrix);
      

        /// <summary>
        /// 经过工件坐标系和工具坐标系转换（带前缀机器人的TCP坐标系）
        /// </summary>
        public virtual URPose PForFile
        {
            get
            {
                return new URPose(this.TargetPlaneMatrixForFile);
            }
        }

        /// <summary>
        /// 机器人的工具坐标系
        /// </summary>
        public virtual Matrix userMx { get; set; } = new Matrix(Transform.Identity);
        Matrix targetMx;

        /// <summary>
        /// 机器人点到点运动命令
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Gives "PTPCommandUR-<pose>"; because the name comes from GetType, a subclass prints
            // its own name.
            return $"{this.GetType().Name}-{PForFile.ToString()}";
        }
    }
}
