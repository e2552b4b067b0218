/*
 * Forward kinematics, geometry posing and KRL program output for a six-axis arm. TCP and flange
 * poses are the root plane's matrix times the chain transform at index 6 of GetDHTransforms, times
 * the tool transform where one is given. Inverse kinematics and status bits are passed through to
 * RobotKUKA. WriteFile writes a header from the init settings, then one KRLLine per command,
 * adding $BASE, speed and blend lines only where these change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// The KUKA arm's kinematics, geometry and program output (the forward kinematics and geometry serve the ABB arm too).
    /// </summary>
    public static class RobotKUKAConst
    {
        /// <summary>
        /// Angle tolerance (deg).
        /// </summary>
        public const double EpsilonDegree = 1e-3;

        public static Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Robot6D robot, Transform TFtool)
        {
            return GetTCPFromAngle(angleof6, finalRootPlane, robot, TFtool).Origin;
        }

        /// <summary>
        /// Read the product right to left: the tool offset acts in the flange frame, the chain
        /// carries it to the robot base, and the root matrix places it in the world.
        /// </summary>
        public static Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Robot6D robot, Transform TFtool)
        {
            return (finalRootPlane.ToMtx() * robot.GetDHTransforms(angleof6)[6] * TFtool).ToPlane();
        }

        public static Plane GetFlangeFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, Robot6D robot)
        {
            return (finalRootPlane.ToMtx() * robot.GetDHTransforms(angleof6)[6]).ToPlane();
        }

        /// <summary>
        /// One plane per DH transform, with the TCP plane appended last.
        /// </summary>
        public static Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Robot6D robot, Transform TFtool)
        {
            var planes = GetTCPFromAngles(angleof6, finalRootPlane, robot);
            return planes.Concat(new[] { GetTCPFromAngle(angleof6, finalRootPlane, robot, TFtool) }).ToArray();
        }

        public static Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, Robot6D robot)
        {
            var root = finalRootPlane.ToMtx();
            return robot.GetDHTransforms(angleof6).Select(t => (root * t).ToPlane()).ToArray();
        }

        public static Transform GetWristToFlanleTransform()
        {
            return Transform.Identity;
        }

        public static Transform GetA6ToFlangleTransform()
        {
            return Transform.Identity;
        }

        public static Transform GetFlangeInverse()
        {
            GetA6ToFlangleTransform().TryGetInverse(out var inverse);
            return inverse;
        }

        public static Angleof6Axis IKFromTramsform(Transform M, RobotKUKA robot, int? robotState)
        {
            // A missing status is taken as 0.
            return robot.GetSphericalWristIK(M, robotState ?? 0);
        }

        public static JointCommand DefaultStartAnglePose(RobotKUKA robot, EAValue previousEAxisValue)
        {
            var angles = new Angleof6Axis(robot.GetInitialDefaultJointValue().Select(RhinoMath.ToRadians).ToList());
            // Without external axis values a default EAValue is used, and without init settings
            // the PTP speed is 100.
            return new JointCommand(angles, previousEAxisValue ?? new EAValue(), robot.InitSet?.IniPTPVel ?? 100) { FromRobot = robot };
        }

        public static List<Link> GetCurrentRobotToolGeoForPreview(Robot6D robot, Plane robotRoot, Angleof6Axis angleof6)
        {
            // Only link 6 geometry is passed, so only the Geo6 entry of the result is read.
            return robot.GetLinksByFK(robotRoot, angleof6, null, null, null, null, null, null, robot.geo6)["Geo6"];
        }

        public static Transform GetToolTransformRawToTCP(Robot6D robot, Plane robotRoot, Angleof6Axis angleof6)
        {
            // Multiplying by the inverse of frame 6 at zero angles maps link 6 geometry modelled
            // at the zero pose onto its current pose; at zero angles with a world XY root the
            // result is the identity.
            robot.GetDHTransforms(Angleof6Axis.Zero)[6].TryGetInverse(out var zero);
            return robotRoot.ToMtx() * robot.GetDHTransforms(angleof6)[6] * zero;
        }

        public static Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(Robot6D robot, RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            // Posed with the collision proxies of links 0 to 6 instead of the preview meshes.
            return robot.GetLinksByFK(robotRoot, angleof6, robot.CollideProxygeo0, robot.CollideProxygeo1, robot.CollideProxygeo2, robot.CollideProxygeo3, robot.CollideProxygeo4, robot.CollideProxygeo5, robot.CollideProxygeo6);
        }

        public static Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(Robot6D robot, RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return robot.GetLinksByFK(robotRoot, angleof6, robot.geo0, robot.geo1, robot.geo2, robot.geo3, robot.geo4, robot.geo5, robot.geo6);
        }

        /// <summary>
        /// Writes the robot's program as a KRL .src file at path (doFile false writes nothing).
        /// </summary>
        public static void WriteFile(string path, RobotKUKA robot, bool doFile)
        {
            // Returns before SetCommandsForFile, so a disabled write changes nothing on the robot.
            if (!doFile)
            {
                return;
            }
            robot.SetCommandsForFile();
            var ini = robot.InitSet ?? new RobotKUKAIniSet();
            // For a path ending in prog.dat the program is DEF prog( ) and the file is written as
            // prog.src; both orientation speeds take MaxOriVel.
            var lines = new List<string> { "&ACCESS RVP", $"DEF {Path.GetFileNameWithoutExtension(path)}( )", $"$ADVANCE={ini.ADV}",
                $"$VEL.CP={ini.IniLINVel.MyToString()}", $"$VEL.ORI1={ini.MaxOriVel.MyToString()}", $"$VEL.ORI2={ini.MaxOriVel.MyToString()}",
                $"$APO.CDIS={ini.CDIS.MyToString()}", $"$APO.CPTP={ini.CPTP.MyToString()}", $"$APO.CVEL={ini.CVEL.MyToString()}", $"$APO.CORI={ini.CORI.MyToString()}" };
            lines.AddRange(Enumerable.Range(1, 6).Select(i => $"$VEL_AXIS[{i}]={ini.IniPTPVel.MyToString()}"));
            // An acceleration of 0 writes no acceleration line.
            if (ini.ACCPTP != 0)
            {
                lines.AddRange(Enumerable.Range(1, 6).Select(i => $"$ACC_AXIS[{i}]={ini.ACCPTP.MyToString()}"));
            }
            if (ini.ACCCP != 0)
            {
                lines.Add($"$ACC.CP={ini.ACCCP.MyToString()}");
            }
            // vel and cdis start at the header values, so a speed or blend line is added only when
            // a command differs from the last value written.
            var vel = ini.IniLINVel;
            var cdis = ini.CDIS;
            // Starting at null makes the first move print its base, unless a root frame command
            // has printed one before it.
            string frame = null;
            foreach (var cmd in robot.GetRobotCommandsForFileOutput().Select(t => t.Value))
            {
                // each move's pose is printed in its own work base: $BASE again where that base changes
                var based = cmd is SetRootFrameCommand || cmd is MoveCommand ? BaseKRL(cmd.wbase) : frame;
                // Bases are compared by their printed text, so a repeated base adds no line.
                if (cmd is MoveCommand && based != frame)
                {
                    lines.Add(based);
                }
                frame = based;
                // A LineVel of 0 or less keeps the current speed; the comparison divides by
                // M_TO_MM, while ChangeVelocity gets the raw LineVel.
                if (cmd is LineCommandKUKA lin && lin.MoveVel.LineVel > 0 && lin.MoveVel.LineVel / MyMath.MathF.M_TO_MM != vel)
                {
                    vel = lin.MoveVel.LineVel / MyMath.MathF.M_TO_MM;
                    lines.Add(Common.ChangeVelocity(lin.MoveVel.LineVel));
                }
                // A zone of 0 or less keeps $APO.CDIS as it is, and KRLLine then prints that LIN
                // without C_DIS.
                if (cmd is LineCommandKUKA z && z.ZoneData > 0 && z.ZoneData != cdis)
                {
                    cdis = z.ZoneData;
                    lines.Add($"$APO.CDIS={cdis.MyToString()}");
                }
                lines.Add(KRLLine(cmd));
            }
            lines.Add("END");
            // Lines end with the platform newline, the last one included.
            Common.WriteFile(Path.ChangeExtension(path, ".src"), string.Join(Environment.NewLine, lines) + Environment.NewLine);
        }

        /// <summary>
        /// The KRL statement of a command.
        /// </summary>
        public static string KRLLine(RobotCmd cmd)
        {
            // Cases are tried in order and the first matching type wins, so LineCommandKUKA is
            // checked before MoveCommand.
            switch (cmd)
            {
                case JointCommand j:
                    // Each angle is converted from radians to degrees and labelled A1 to A6 by its
                    // position.
                    return "PTP {" + string.Join(",", j.Angle1To6_rad.Values.Select((a, i) => $"A{i + 1} {RhinoMath.ToDegrees(a).MyToString()}")) + "}";
                case LineCommandKUKA l:
                    return "LIN " + Common.GetXYZABCKRLForFile(l.xYZABCForFile, l.ExternalAxis, null, null, false) + (l.ZoneData > 0 ? " C_DIS" : "");
                case MoveCommand p:
                    return "PTP " + Common.GetXYZABCKRLForFile(new MyMath.Pos_XYZ_Euler_ZYX_KUKA(p.TargetPlaneMatrixForFile), p.ExternalAxis, p.RobotState, p.Turn, true) + (p.ZoneData > 0 ? " C_PTP" : "");
                case SetToolCommand t:
                    return "$TOOL=" + FrameKRL(t.TCP.GetTFRigid());
                case SetRootFrameCommand r:
                    return BaseKRL(r.wbase);
                case SetDigOutCommand _:
                case StopCommand _:
                case KRLCommand _:
                    return cmd.ToString();
                default:
                    // Any other command becomes a KRL comment line, since a semicolon starts a
                    // comment.
                    return ";" + cmd;
            }
        }

        /// <summary>
        /// The $BASE of a work base: its work object, and in a user frame that frame too (the frame its poses are printed in).
        /// </summary>
        private static string BaseKRL(WorkBase w)
        {
            return "$BASE={" + new MyMath.Pos_XYZ_Euler_ZYX_KUKA(w.FrameM) + "}";
        }

        /// <summary>
        /// The translation comes from the fourth column of M and the angles from its ZYX Euler
        /// decomposition in degrees.
        /// </summary>
        private static string FrameKRL(MyMath.RigidTransform t)
        {
            var e = new MyMath.Euler_ZYX_deg(t);
            return "{" + new MyMath.Pos_XYZ_Euler_ZYX_KUKA(t.M[0, 3], t.M[1, 3], t.M[2, 3], e.A_deg, e.B_deg, e.C_deg) + "}";
        }

        /// <summary>
        /// The KUKA status bits of six angles: 1 = wrist centre behind axis 1, 2 = elbow angle of axis 3 negative, 4 = axis 5 negative.
        /// </summary>
        public static int GetRobotStateFromAngle(Angleof6Axis angleof6, RobotKUKA robot)
        {
            return robot.GetSphericalWristState(angleof6);
        }

        public static string ToString(RobotKUKA robot)
        {
            return $"{robot.Name} (KUKA 6-axis robot)";
        }
    }
}
