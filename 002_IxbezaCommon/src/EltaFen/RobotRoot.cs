/*
 * Holds a robot base mesh and the plane it stands on, and builds a transformed copy for display.
 * The preview copy is rebuilt from RootGeo's mesh on every access, so RootGeo itself never moves.
 * Building it requires RootGeo, which the plane-only constructor leaves null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Newtonsoft.Json;
using static EltaFen.Robot6D;
using Rhino.Display;
using static MyMath.MathF;

namespace EltaFen
{
    public class RobotRoot
    {
        private Link _RootGeo;
        private Plane _RootPlane;

        public Link RootGeo
        {
            get
            {
                return _RootGeo;
            }
            set
            {
                _RootGeo = value;
            }
        }
        public Plane RootPlane
        {
            get
            {
                return _RootPlane;
            }
            set
            {
                _RootPlane = value;
            }
        }

        public Link RootGeoForPreview
        {
            //I don't konw why but there can't be any transformation to RootPlane apart from translation, or the rotation of robotgeo won't display properly.
            //this is a wrapper to solve that.
            get
            {
                var PlaneA = new Plane(new Point3d(0, 0, 0), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0));
                var rootAxis = new Vector3d(0, 1, 0);
                // Only the tilt between world Z and the plane's Z is used, in degrees; the plane's
                // turn about its own Z is ignored. For example, a plane whose Z points along world
                // X gives 90.
                var totalAngle = Vector3d.VectorAngle(PlaneA.ZAxis, RootPlane.ZAxis) * RadianTodegree;
                // The tilt axis is world Y, flipped to −Y when the cross product of world X and
                // the plane's X has a negative Z.
                rootAxis = Vector3d.CrossProduct(PlaneA.XAxis, RootPlane.XAxis).Z < 0 ? -rootAxis : rootAxis;
                totalAngle = Vector3d.VectorAngle(PlaneA.ZAxis, RootPlane.ZAxis) * RadianTodegree;
                // This plane sits at the mesh's bounding-box centre with world axes, so
                // PlaneToPlane from world XY yields a pure translation by that centre.
                var tpRootForView = new Plane(new Point3d(RootGeo.GeoMesh_mm.GetBoundingBox(false).Center), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0));
                // Transform.Multiply(a, b) applies b first. A point is therefore moved by the
                // RootPlane origin, then rotated about the box centre, then shifted by the centre
                // vector.
                Transform rootChange = Transform.PlaneToPlane(PlaneA, tpRootForView);
                rootChange = Transform.Multiply(rootChange, Transform.Rotation(totalAngle * DegreeToRadian, rootAxis, tpRootForView.Origin));
                rootChange = Transform.Multiply(rootChange, Transform.Translation(RootPlane.Origin.X, RootPlane.Origin.Y, RootPlane.Origin.Z));

                var rootForPreviewGeos = RootGeo.GeoMesh_mm.DuplicateMesh();
                rootForPreviewGeos.Transform(rootChange);
                // Returns a new Link with a white material and the default density, built on the
                // duplicate.
                return new Link(rootForPreviewGeos, new Rhino.Display.DisplayMaterial(System.Drawing.Color.White));

            }
        }

        public List<Link> GeoListForPreview
        {
            get
            {
                var geosForPreview = new List<Link>();
                geosForPreview.Add(RootGeoForPreview);
                return geosForPreview;
            }
        }

        public RobotRoot(Plane rootplane)
        {
            _RootPlane = rootplane;
        }
        public RobotRoot(Link rootgeo, Plane rootplane)
        {
            RootGeo = rootgeo;
            _RootPlane = rootplane;
        }
        public virtual void PreviewRobotRoot(IGH_PreviewArgs args)
        {
            RootGeoForPreview.Render(args);
        }

    }
}
