using System;
using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// The KUKA arm's kinematics, geometry and program output.
    /// </summary>
    public static class RobotKUKAConst
    {
        /// <summary>
        /// Angle tolerance (deg).
        /// </summary>
        public const double EpsilonDegree = 1e-3;

        public static Point3d GetTCPPositionFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot, Transform TFtool)
        {
            return GetTCPFromAngle(angleof6, finalRootPlane, robot, TFtool).Origin;
        }

        public static Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot, Transform TFtool)
        {
            return (finalRootPlane.ToMtx() * robot.GetDHTransforms(angleof6)[6] * TFtool).ToPlane();
        }

        public static Plane GetFlangeFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot)
        {
            return (finalRootPlane.ToMtx() * robot.GetDHTransforms(angleof6)[6]).ToPlane();
        }

        public static Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot, Transform TFtool)
        {
            var planes = GetTCPFromAngles(angleof6, finalRootPlane, robot);
            return planes.Concat(new[] { GetTCPFromAngle(angleof6, finalRootPlane, robot, TFtool) }).ToArray();
        }

        public static Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot)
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
            return robot.GetSphericalWristIK(M, robotState ?? 0);
        }

        public static JointCommand DefaultStartAnglePose(RobotKUKA robot, EAValue previousEAxisValue)
        {
            var angles = new Angleof6Axis(robot.GetInitialDefaultJointValue().Select(RhinoMath.ToRadians).ToList());
            return new JointCommand(angles, previousEAxisValue ?? new EAValue(), robot.InitSet?.IniPTPVel ?? 100) { FromRobot = robot };
        }

        public static List<Link> GetCurrentRobotToolGeoForPreview(RobotKUKA robot, Plane robotRoot, Angleof6Axis angleof6)
        {
            return robot.GetLinksByFK(robotRoot, angleof6, null, null, null, null, null, null, robot.geo6)["Geo6"];
        }

        public static Transform GetToolTransformRawToTCP(RobotKUKA robot, Plane robotRoot, Angleof6Axis angleof6)
        {
            robot.GetDHTransforms(Angleof6Axis.Zero)[6].TryGetInverse(out var zero);
            return robotRoot.ToMtx() * robot.GetDHTransforms(angleof6)[6] * zero;
        }

        public static Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotKUKA robot, RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return robot.GetLinksByFK(robotRoot, angleof6, robot.CollideProxygeo0, robot.CollideProxygeo1, robot.CollideProxygeo2, robot.CollideProxygeo3, robot.CollideProxygeo4, robot.CollideProxygeo5, robot.CollideProxygeo6);
        }

        public static Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotKUKA robot, RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return robot.GetLinksByFK(robotRoot, angleof6, robot.geo0, robot.geo1, robot.geo2, robot.geo3, robot.geo4, robot.geo5, robot.geo6);
        }

        public static void WriteFile(string path, RobotKUKA robot, bool doFile)
        {
            throw new NotImplementedException("J6");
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
