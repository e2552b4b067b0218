/*
 * Stores a RobotRoot as Grasshopper goo. Write always saves the plane as JSON, and saves the root
 * Link only when present: its mesh as packed bytes, plus its material, name and density as
 * strings. Read restores the Link only when the mesh bytes exist, and always replaces the plane.
 * Write and Read must therefore agree on every key.
 */
using System;
using System.Text;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Newtonsoft.Json;
using static EltaFen.Robot6D;

namespace EltaFen
{
    public class RobotRootType : GH_Goo<RobotRoot>
    {
        public RobotRootType()
        {
            // The default root is World XY with no geometry.
            Value = new RobotRoot(Rhino.Geometry.Plane.WorldXY);
        }
        public RobotRootType(RobotRoot c)
        {
            Value = c;
        }
        public RobotRootType(RobotRootType ct)
        {
            Value = ct.Value;
        }

        public override RobotRoot Value { get; set; }
        public override bool IsValid => true;
        public override string TypeName => "SellaViaRootType";
        public override string TypeDescription => "SellaViaRootType";

        public override IGH_Goo Duplicate()
        {
            return new RobotRootType(Value);
        }

        public override string ToString()
        {
            return "<[" + Value.ToString() + "]>";
        }

        public override bool Write(GH_IWriter writer)
        {
            if (Value.RootGeo != null)
            {
                byte[] res_RootMesh = ResMeshPack.PackMeshtoRes(Value.RootGeo.GeoMesh_mm);
                writer.SetByteArray("RootGeoType", res_RootMesh);
                writer.SetString("RootGeoMaterial", JsonConvert.SerializeObject(Value.RootGeo.DisplayMat));
                writer.SetString("RootGeoName", Value.RootGeo.Name);
                // Density is written through JSON, so the number text does not depend on culture,
                // matching the InvariantCulture parse in Read.
                writer.SetString("RootGeoDen_kg_m3", JsonConvert.SerializeObject(Value.RootGeo.Density_kg_m3));
            }
            writer.SetString("ValueRootPlane", JsonConvert.SerializeObject(Value.RootPlane));

            return true;
        }
        public override bool Read(GH_IReader reader)
        {
            byte[] res_RootMesh = null;
            if (reader.TryGetByteArray("RootGeoType", ref res_RootMesh))
            {
                // Once the mesh key exists, the material, name and density keys are read with
                // GetString rather than a TryGet, so they must have been written together.
                var RootGeoDisMat = JsonConvert.DeserializeObject<Rhino.Display.DisplayMaterial>(
                       reader.GetString("RootGeoMaterial"));
                var RootGeoName = reader.GetString("RootGeoName");
                var RootGeoDen_kg_m3 = Convert.ToDouble(reader.GetString("RootGeoDen_kg_m3"), System.Globalization.CultureInfo.InvariantCulture);
                // The Link constructor duplicates the decoded mesh.
                Value.RootGeo = new Link(ResMeshPack.ResToMesh(res_RootMesh), RootGeoDisMat, RootGeoName, RootGeoDen_kg_m3);
            }
            // The plane key is read without a TryGet guard, so every saved root must contain it.
            Value.RootPlane = JsonConvert.DeserializeObject<Plane>(
                   reader.GetString("ValueRootPlane"));
            return true;
        }

        public override object ScriptVariable()
        {
            return base.ScriptVariable();
        }

        public override bool CastTo<Q>(ref Q target)
        {
            return base.CastTo(ref target);
        }

        public override bool CastFrom(object source)
        {
            // A raw RobotRoot object is not accepted. Only other goo through the base cast, or
            // another RobotRootType whose Value is then shared, succeeds.
            if (source is IGH_Goo && !(source is RobotRootType))
                return base.CastFrom(source);

            else if (source is RobotRootType)
            {
                var value = (RobotRootType)source;
                Value = value.Value;
                return true;
            }
            else
                return false;
        }
    }
}
