using System;
using System.Collections.Generic;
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
            throw new NotImplementedException("J6");
        }

        public static Plane GetTCPFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot, Transform TFtool)
        {
            throw new NotImplementedException("J6");
        }

        public static Plane GetFlangeFromAngle(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot)
        {
            throw new NotImplementedException("J6");
        }

        public static Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot, Transform TFtool)
        {
            throw new NotImplementedException("J6");
        }

        public static Plane[] GetTCPFromAngles(Angleof6Axis angleof6, Plane finalRootPlane, RobotKUKA robot)
        {
            throw new NotImplementedException("J6");
        }

        public static Transform GetWristToFlanleTransform()
        {
            throw new NotImplementedException("J6");
        }

        public static Transform GetA6ToFlangleTransform()
        {
            throw new NotImplementedException("J6");
        }

        public static Transform GetFlangeInverse()
        {
            throw new NotImplementedException("J6");
        }

        public static Angleof6Axis IKFromTramsform(Transform M, RobotKUKA robot, int? robotState)
        {
            throw new NotImplementedException("J6");
        }

        public static JointCommand DefaultStartAnglePose(RobotKUKA robot, EAValue previousEAxisValue)
        {
            throw new NotImplementedException("J6");
        }

        public static List<Link> GetCurrentRobotToolGeoForPreview(RobotKUKA robot, Plane robotRoot, Angleof6Axis angleof6)
        {
            throw new NotImplementedException("J6");
        }

        public static Transform GetToolTransformRawToTCP(RobotKUKA robot, Plane robotRoot, Angleof6Axis angleof6)
        {
            throw new NotImplementedException("J6");
        }

        public static Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotKUKA robot, RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            throw new NotImplementedException("J6");
        }

        public static Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotKUKA robot, RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            throw new NotImplementedException("J6");
        }

        public static void WriteFile(string path, RobotKUKA robot, bool doFile)
        {
            throw new NotImplementedException("J6");
        }

        public static string ToString(RobotKUKA robot)
        {
            return $"{robot.Name} (KUKA 6-axis robot)";
        }
    }
}
