/*
 * Formats linear (MoveL) and joint (MoveJ) commands as text, with poses held as ABBPose values.
 * Both classes read the inherited target matrices. P wraps TargetPlaneMatrix, which chains the
 * robot world matrix, the work-object matrix and RawTCP. PForFile wraps TargetPlaneMatrixForFile,
 * which is built from FileTCP with the inverse external-axis and user-frame transforms applied.
 * ToString in both classes writes P, the line speed and the zone value.
 */
using MyMath;
using Rhino.Geometry;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 机器人直线运动命令
    /// </summary>
    public class LineCommandABB : LineCommand
    {

        /// <summary>
        /// 机器人插补命令（=默认=保存前缀的坐标系）
        /// </summary>
        public virtual ABBPose P =>new ABBPose( this.TargetPlaneMatrix);
       

        /// <summary>
        /// 工具坐标系
        /// </summary>
        public virtual Matrix userMx { get; set; } = new Matrix(Transform.Identity);
        Matrix targetMx;

        /// <summary>
        /// 机器人插补命令（=在文件中的方式=保存为文件时=不保存前缀=的真实值）
        /// </summary>
        public virtual ABBPose PForFile
        {
            get
            {
                // A new ABBPose is built on every read, so changes to RawTCP or the work object
                // show up at once.
                return new ABBPose(this.TargetPlaneMatrixForFile);
            }
        }

        /// <summary>
        /// 机器人直线运动命令的字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // With LineVel 100 and ZoneData 5 this gives "MoveL {POS: <pose>}; v100; z5;", where
            // the doubled braces print literal braces; a null MoveVel throws here.
            return $"MoveL {{POS: {P.ToString()}}}; v{MoveVel.LineVel }; z{ZoneData};";
        }
      
    }
    
    /// <summary>
    /// 机器人点到点运动命令
    /// </summary>
    public class PTPCommandABB : PTPCommand
    {
        /// <summary>
        ///  机器人工具坐标系
        /// </summary>
        public virtual ABBPose P => new ABBPose(this.TargetPlaneMatrix);
       

        /// <summary>
        ///  机器人工具坐标系
        /// </summary>
        public virtual Matrix userMx { get; set; } = new Matrix(Transform.Identity);
        Matrix targetMx;

        /// <summary>
        /// 机器人工具坐标系（带前缀）
        /// </summary>
        public virtual ABBPose PForFile
        {
            get
            {
                return new ABBPose( this.TargetPlaneMatrixForFile);
            }
        }

        /// <summary>
        /// 机器人点到点运动命令字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // The layout matches the linear command except for MoveJ, so both moves take their
            // speed from the same LineVel field.
            return $"MoveJ {{POS: {P.ToString()}}}; v{MoveVel.LineVel }; z{ZoneData};";
        }
        
    }
}
