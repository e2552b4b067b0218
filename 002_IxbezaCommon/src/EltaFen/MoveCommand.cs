/*
 * Base class for motion commands. It holds a target plane, speeds, a zone value and a turn string,
 * and derives the pose matrices that subclasses format. TargetPlaneMatrix maps RawTCP through the
 * work-object and robot world matrices. FileTCP and TargetPlaneMatrixForFile map RawTCP back
 * through the inverse external-axis and user-frame matrices. GetNeededTimeInSeconds estimates
 * external-axis travel time from the previous command, and ConvetToJSONCMD packs the command into
 * a JSON move packet.
 */
using Grasshopper.Kernel;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.LinearAlgebra.Storage;
using MyCore;
using MyMath;
using Newtonsoft.Json;
using Rhino;
using Rhino.Geometry;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 机器人基础的运动命令
    /// </summary>
    public abstract class MoveCommand : RobotCmd, ITransformCmd
    {
        /// <summary>
        /// Kept non-negative by the ZoneData setter.
        /// </summary>
        private double zonedata = 0;
        private string turn;
        Plane targetPl;
        /// <summary>
        /// Backing plane of RawTCP, from which every pose in this class is derived.
        /// </summary>
        Plane realRawTcp = new Plane();
        MovementVel movementVel;



        /// <summary>
        /// 获得轴的角度
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Angleof6Axis GetAngle(int robotstate)
        {
            // The robotstate argument is ignored and the stored joint angles are returned.
            return this.Angle1To6_rad;
        }

        /// <summary>
        /// 设置机器人状态和六轴角度
        /// </summary>
        /// <param name="preCmd"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetRobotStateAndAngleof6(RobotCmd preCmd)
        {
            this.RobotState = 1;
            // The state is set to 1 and the joint angles are taken from the previous command, so a
            // chain of moves carries the last known angles forward.
            this.Angle1To6_rad = preCmd.Angle1To6_rad;
        }

        /// <summary>
        /// 构造新的 moveCommand
        /// </summary>
        /// <param name="targetPl"></param>
        /// <param name="eaxis"></param>
        /// <param name="movementVel"></param>
        /// <param name="zonedata"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MoveCommand(Plane targetPl,
            EAValue eaxis,
            MovementVel movementVel,
            double zonedata, int state, string turn) : base(eaxis, state)
        {

            Turn = turn;
            this.targetPl = targetPl;
            this.movementVel = movementVel;
            // Assigned through the property, so a negative zone value is stored as 0.
            this.ZoneData = zonedata;
        }

        /// <summary>
        /// 复制运动命令
        /// </summary>
        public override RobotCmd DeepCopy()
        {
            // MemberwiseClone is shallow, so the object-valued fields are replaced below to give
            // the copy its own instances.
            var c = (MoveCommand)MemberwiseClone();
            // The new MovementVel copies all six values, accelerations included, so changing the
            // copy's speeds leaves the original untouched; a null stays null.
            c.movementVel = movementVel == null ? null : new MovementVel(movementVel.LineVel, movementVel.OriVel_deg_s, movementVel.EALineVel, movementVel.EAOriVel, movementVel.LineAcc, movementVel.OriAcc);
            c.Angle1To6_rad = Angle1To6_rad?.DeepCopy();
            c.ExternalAxis = ExternalAxis?.DeepCopy();
            return c;
        }

        /// <summary>
        /// 获取六轴机器人回正
        /// </summary>
        public virtual string Turn { get => turn; set => turn = value; }

        /// <summary>
        /// 获得经过了工件坐标系和工具坐标系转换（带前缀的机器人的TCP坐标系）
        /// </summary>
        public virtual Plane FileTCP
        {
            get
            {
                // Computed from RawTCP on every read; the setter below writes targetPl, which this
                // getter does not read.
                return GetRealTCP(wbase, FromRobot);
            }
            set
            {
                targetPl = value;
            }
        }

        /// <summary>
        /// 目标位置的真实值
        /// </summary>
        public virtual Plane RawTCP
        {
            get { return realRawTcp; }
            set { realRawTcp = value; }
        }

        /// <summary>
        /// 获取真实TCP
        /// </summary>
        /// <param name="wbase"></param>
        /// <param name="robot"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Plane GetRealTCP(WorkBase wbase, Robot6D robot)
        {
            // Plane is a value type in RhinoCommon, so transforming result leaves RawTCP
            // unchanged.
            Plane result = RawTCP;
            // The external-axis inverse is applied first and the user-frame inverse second; a work
            // base that is null or not a UserCoordSys uses Identity for the second step, while
            // robot must be non-null.
            result.Transform(robot.Eaxis.Eamatrix_inv);
            result.Transform((wbase as UserCoordSys)?.Mtx_inWobj_inv ?? Transform.Identity);

            return result;
        }

        /// <summary>
        /// 目标位置矩阵
        /// </summary>
        public virtual Transform TargetPlaneMatrix => base.FromRobot.WorldM * base.wbase.WobjM * this.RawTCP.ToMtx();




        /// <summary>
        /// 目标位置矩阵
        /// </summary>
        public virtual Transform TargetPlaneMatrixForFile => FileTCP.ToMtx();


        /// <summary>
        /// The time (s) the external axes need: E1..E3 at EALineVel (mm/s), E4 at EAOriVel (deg/s).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetNeededTimeInSeconds(RobotCmd previousCmd)
        {
            // A missing external-axis value on either command is replaced by a default EAValue
            // before the comparison.
            EAValue a = previousCmd.ExternalAxis ?? new EAValue(), b = ExternalAxis ?? new EAValue();
            // E1 to E3 move together as one point, so (0,0,0) to (300,400,0) is a distance of 500
            // timed at EALineVel, while E4 uses |ΔE4| timed at EAOriVel; the result is the larger
            // of the two times.
            return System.Math.Max(GetTime(new Point3d(a.E1, a.E2, a.E3).DistanceTo(new Point3d(b.E1, b.E2, b.E3)), MoveVel.EALineVel), GetTime(System.Math.Abs(b.E4 - a.E4), MoveVel.EAOriVel));
        }

        /// <summary>
        /// zonedata
        /// </summary>
        public virtual double ZoneData
        {
            get { return zonedata; }
            set
            {
                // Example: -5 is stored as 0 and 3 stays 3.
                zonedata = value < 0 ? 0 : value;

            }
        }

        /// <summary>
        /// 速度设置，有直线速度，角速度和对称轴的角速度
        /// </summary>
        public MovementVel MoveVel { get => movementVel; set => movementVel = value; }


        /// <summary>
        /// 将姿态转换为字符串，用以观察
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string PoseToString()
        {
            // M03, M13 and M23 form the translation column of the target matrix, so orientation is
            // left out.
            return $"X:{this.TargetPlaneMatrix.M03},Y:{TargetPlaneMatrix.M13},Z:{TargetPlaneMatrix.M23}";
        }



        /// <summary>
        /// 转为描述设备运动的命令
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override JSON_CMD ConvetToJSONCMD(int id)
        {
            // CMD is "Line" for every command built here, point-to-point subclasses included
            // unless they override this method; payload, stiffness and joint arrays are sent
            // empty.
            return new JSON_CMD_MOVE
            {
                Header = new JSONHeader
                {
                    PACKID = id,
                    GUID = this.GUID,
                    SENDER = JSONContent.ProjSender.SellaVia3Dp,
                    RECEIVER = JSONContent.ProjReceiver.KUKA,

                },

                Content = new JSONContent

                {
                    EXAX = this.ExternalAxis,
                    PAYLOAD = new float[] { },
                    stiff = new float[] { },
                    SPEED = new JSON_Speed(this.MoveVel),
                    JOINT = new float[] { },
                    Z_INDEX = this.ZoneData,
                    TOOL = this.FromRobot.Tool.ConverterToFloat9(),
                    CMD = "Line"
                }
            };
        }
    }
}
