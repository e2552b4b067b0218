/*
 * Holds a tool's offset and rotation relative to the flange and turns them into a Rhino transform.
 * ConverterToFloat9 reads the origin and the first two axis columns of that transform, and
 * DeepCopy clones every value, including RobotState.
 */
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// A tool: TCP position (mm) and rotation RotZ, RotY, RotX (deg, R = Rz * Ry * Rx) relative to the flange.
    /// </summary>
    public class RobotTool
    {
        public RobotTool(string name, double tcpPosX, double tcpPosY, double tcpPosZ, double rotX, double rotY, double rotZ)
        {
            Name = name;
            TCPPosX = tcpPosX;
            TCPPosY = tcpPosY;
            TCPPosZ = tcpPosZ;
            RotX = rotX;
            RotY = rotY;
            RotZ = rotZ;
        }

        public string Name { get; set; }
        public double TCPPosX { get; set; }
        public double TCPPosY { get; set; }
        public double TCPPosZ { get; set; }
        public double RotX { get; set; }
        public double RotY { get; set; }
        public double RotZ { get; set; }
        public int RobotState { get; set; }

        /// <summary>
        /// Flange to TCP.
        /// </summary>
        public Transform ToolTransform
        {
            get
            {
                // The rotation is composed as Rz * Ry * Rx, so on a vector the X rotation acts
                // first, then Y, then Z, all about the flange origin.
                var r = Transform.Rotation(Rhino.RhinoMath.ToRadians(RotZ), Vector3d.ZAxis, Point3d.Origin)
                      * Transform.Rotation(Rhino.RhinoMath.ToRadians(RotY), Vector3d.YAxis, Point3d.Origin)
                      * Transform.Rotation(Rhino.RhinoMath.ToRadians(RotX), Vector3d.XAxis, Point3d.Origin);
                // The translation sits on the left, so the tool is rotated first and then moved,
                // and the TCP origin is exactly (TCPPosX, TCPPosY, TCPPosZ). For example, a tool
                // at (0, 0, 200) with RotY 90 has its origin at (0, 0, 200) and its X axis along
                // -Z.
                return Transform.Translation(TCPPosX, TCPPosY, TCPPosZ) * r;
            }
        }

        /// <summary>
        /// The TCP frame as nine numbers: origin, X axis, Y axis.
        /// </summary>
        public float[] ConverterToFloat9()
        {
            var t = ToolTransform;
            // Column 3 is the TCP origin, column 0 the tool X axis and column 1 the tool Y axis.
            // The Z axis is left out of the nine numbers.
            return new[] { (float)t.M03, (float)t.M13, (float)t.M23, (float)t.M00, (float)t.M10, (float)t.M20, (float)t.M01, (float)t.M11, (float)t.M21 };
        }

        public RobotTool DeepCopy()
        {
            return new RobotTool(Name, TCPPosX, TCPPosY, TCPPosZ, RotX, RotY, RotZ) { RobotState = RobotState };
        }

        public override string ToString()
        {
            return $"{Name}: X {TCPPosX}, Y {TCPPosY}, Z {TCPPosZ}, RotX {RotX}, RotY {RotY}, RotZ {RotZ}";
        }
    }
}
