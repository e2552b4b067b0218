/*
 * Lets a LinkGroup travel through Grasshopper as a goo value and be saved with a document. Write
 * stores the name and all Link meshes packed into one byte array. Read decodes them into the
 * existing Value and then rebuilds the hull and inertia, which are never stored.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Newtonsoft.Json;

namespace EltaFen
{
    public class LinkGroupType : GH_Goo<LinkGroup>
    {
        public LinkGroupType()
        {
            // An empty list gives no Links and a default total inertia.
            Value = new LinkGroup(new List<Link>());
        }
        public LinkGroupType(LinkGroup robotcomponentpart)
        {
            Value = robotcomponentpart;
        }
        public LinkGroupType(LinkGroupType robotcomponentparttype)
        {
            Value = robotcomponentparttype.Value;
        }

        public override LinkGroup Value { get; set; }
        public override bool IsValid => true;
        public override string TypeName => "SellaViaLinkGroupType";
        public override string TypeDescription => "SellaViaLinkGroupType";

        /// <summary>
        /// Wraps the same LinkGroup instance; nothing is copied.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new LinkGroupType(Value);
        }

        public override string ToString()
        {
            return "<[" + Value.ToString() + "]>";
        }

        public override bool Write(GH_IWriter writer)
        {
            writer.SetString("Name", Value.Name);

            var mesh = ResMeshPack.PackMeshtoRes(Value.Links);
            writer.SetByteArray("RobotLinkGroupMeshes", mesh);
            return true;

        }
        public object Deserialize(Type type, GH_IReader reader, string key)
        {
            return null;
        }
        public override bool Read(GH_IReader reader)
        {
            // Starts from the current name, so a missing key leaves it unchanged.
            string name = Value.Name;
            reader.TryGetString("Name", ref name);
            Value.Name = name;
            byte[] meshbyte = null;
            reader.TryGetByteArray("RobotLinkGroupMeshes", ref meshbyte);
            // The Links must be in place before the two updates below, since both of them read
            // Links.
            Value.Links = ResMeshPack.ResToLinkGroup(meshbyte);
            Value.Update_and_Set_ZeroPose_ConvexHullMesh();
            Value.Update_Linkgroup_Inertia_body();
            return true;

        }


        public override bool CastFrom(object source)
        {
            // Other goo types go to the base cast first, with this type excluded so the later
            // branch handles it. A LinkGroup, or another wrapper's Value, is taken by reference.
            if (source is IGH_Goo && !(source is LinkGroupType))
                return base.CastFrom(source);
            else if (source is LinkGroup)
            {
                var mesh = (LinkGroup)source;
                Value = mesh;
                return true;
            }
            else if (source is LinkGroupType)
            {
                var robotmesh = (LinkGroupType)source;
                Value = robotmesh.Value;
                return true;
            }
            else
                return false;
        }

    }
}
