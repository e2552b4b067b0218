/*
 * Extends RobotKUKA with two lists of balancer Links and their X and Z offsets in millimetres.
 * Both geometry queries ignore the robotRoot plane and return GetCurrentRobotGeoByFK for the tool
 * and axis angles. As a result, collision testing and preview receive the same geometry.
 * DuplicatePureRobot copies the identity and balancer settings into a fresh instance.
 */
using System.Collections.Generic;
using MyMath;
using Newtonsoft.Json;
using Rhino.Geometry;
using static EltaFen.Robot6D;

namespace EltaFen
{
    public class RobotKUKA_Balence : RobotKUKA
    {
        private List<Link> _balence1;
        private List<Link> _balence2;
        private double _Bal1DeltaX_mm;
        private double _Bal1DeltaZ;
        private double _Bal2DeltaX_mm;
        private double _Bal2DeltaZ;

        /// <summary>
        /// The list is stored as given, without copying.
        /// </summary>
        public virtual List<Link> geoBalence1
        {
            get { return _balence1; }
            set { _balence1 = value; }
        }
        public virtual List<Link> geoBalence2
        {
            get { return _balence2; }
            set { _balence2 = value; }
        }
        public virtual double Bal1DeltaX_mm
        {
            get { return _Bal1DeltaX_mm; }
            set { _Bal1DeltaX_mm = value; }
        }
        public virtual double Bal1DeltaZHeight_mm
        {
            get { return _Bal1DeltaZ; }
            set { _Bal1DeltaZ = value; }
        }
        public virtual double Bal2DeltaZHeight_mm
        {
            get { return _Bal2DeltaZ; }
            set { _Bal2DeltaZ = value; }
        }
        public virtual double Bal2DeltaX_mm
        {
            get { return _Bal2DeltaX_mm; }
            set { _Bal2DeltaX_mm = value; }
        }

        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForCollideTest(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return GetCurrentRobotGeoByFK(toolParam, angleof6);
        }

        /// <summary>
        /// The balancer Link lists are assigned by reference, so both robots share them. Values go
        /// through the virtual setters and then straight into the backing fields, which keeps the
        /// fields set even if a subclass overrides those setters.
        /// </summary>
        public override Robot6D DuplicatePureRobot()
        {
            var newrobot = new RobotKUKA_Balence();
            newrobot.Name = Name;
            newrobot.ClassType = ClassType;
            newrobot.ProductType = ProductType;
            newrobot.BrandType = BrandType;
            newrobot.geoBalence1 = geoBalence1;
            newrobot.geoBalence2 = geoBalence2;
            newrobot.Bal1DeltaX_mm = Bal1DeltaX_mm;
            newrobot.Bal1DeltaZHeight_mm = Bal1DeltaZHeight_mm;
            newrobot.Bal2DeltaZHeight_mm = Bal2DeltaZHeight_mm;
            newrobot.Bal2DeltaX_mm = Bal2DeltaX_mm;
            newrobot._Bal1DeltaZ = _Bal1DeltaZ;
            newrobot._Bal2DeltaZ = _Bal2DeltaZ;
            newrobot._Bal1DeltaX_mm = _Bal1DeltaX_mm;
            newrobot._Bal2DeltaX_mm = _Bal2DeltaX_mm;
            return newrobot;
        }

        public override Dictionary<string, List<Link>> GetCurrentRobotGeoForPreview(RobotTool toolParam, Plane robotRoot, Angleof6Axis angleof6)
        {
            return GetCurrentRobotGeoByFK(toolParam, angleof6);

        }
    }
}
