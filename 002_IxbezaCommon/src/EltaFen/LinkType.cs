/*
 * Wraps a Link as Grasshopper goo. Write saves the name, density and packed mesh. Read restores
 * them into the existing Value and keeps the current name or density when a key is absent.
 * Duplicate shares the Link, while casting from another LinkType builds a new Link with its own
 * mesh.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Newtonsoft.Json;

namespace EltaFen
{
    public class LinkType : GH_Goo<Link>
    {
        public LinkType()
        {
            // The parameterless Link constructor sets nothing, so this Link has no mesh, material
            // or name, and its density is 0.
            Value = new Link();
        }
        public LinkType(Link robotMesh)
        {
            Value = robotMesh;
        }
        public LinkType(LinkType robotMeshType)
        {
            Value = robotMeshType.Value;
        }

        public override Link Value { get; set; }
        public override bool IsValid => true;
        public override string TypeName => "SellaViaLinkType";
        public override string TypeDescription => "SellaViaLinkType";

        public override IGH_Goo Duplicate()
        {
            return new LinkType(Value);
        }

        public override string ToString()
        {
            return "<[" + Value.ToString() + "]>";
        }

        public override bool Write(GH_IWriter writer)
        {
            writer.SetString("Name", Value.Name);
            writer.SetDouble("Density_kg_m3", Value.Density_kg_m3);

            var mesh = ResMeshPack.PackMeshtoRes(Value.GeoMesh_mm);
            writer.SetByteArray("RobotlinkMesh", mesh);
            return true;

        }
        public override bool Read(GH_IReader reader)
        {
            string name = Value.Name;
            reader.TryGetString("Name", ref name);
            Value.Name = name;
            double density_kg_m3 = Value.Density_kg_m3;
            reader.TryGetDouble("Density_kg_m3", ref density_kg_m3);
            Value.Density_kg_m3 = density_kg_m3;

            byte[] meshbyte = null;
            reader.TryGetByteArray("RobotlinkMesh", ref meshbyte);
            Value.GeoMesh_mm = ResMeshPack.ResToMesh(meshbyte);
            return true;

        }

        public override bool CastFrom(object source)
        {
            if (source is IGH_Goo && !(source is LinkType))
                return base.CastFrom(source);
            else if (source is Mesh)
            {
                // A raw Mesh becomes a Link with a duplicated mesh, no material or name, and
                // density 0.
                var mesh = (Mesh)source;
                Value = new Link();
                Value.GeoMesh_mm = (Mesh)mesh.Duplicate();
                return true;
            }
            else if (source is LinkType)
            {
                var robotmesh = (LinkType)source;
                // The copy constructor reads the source's DisplayMat.Diffuse, so the source Link
                // needs a material.
                Value = new Link(robotmesh.Value);
                return true;
            }
            else
                return false;
        }
    }
}
