/*
 * Groups several Links into one body and keeps a cached total inertia and a convex hull mesh
 * beside them. The total is built by adding each Link's centre-of-mass inertia through
 * InertiaProperty.AddInertia. After that, transforms are applied to the cached value with
 * ApplyTransform instead of re-reading the meshes. The hull is rebuilt only by
 * Update_and_Set_ZeroPose_ConvexHullMesh, so it stays at that pose unless Transform_mm_And_Update
 * or an append refreshes it. Constructors differ in whether Links are duplicated or shared, and
 * whether inertia and hull get computed.
 */
using System.Collections.Generic;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Newtonsoft.Json;
using Rhino.Display;
using static EltaFen.Robot6D;

namespace EltaFen
{
    public class LinkGroup
    {
        /// <summary>
        /// Null until Update_and_Set_ZeroPose_ConvexHullMesh runs; only the byte-array constructor,
        /// Transform_mm_And_Update and Append_LinkGroup_And_Update call it.
        /// </summary>
        private Mesh _ZeroPoseConvexHullMesh_mm;
        private List<Link> _robotMeshes;
        /// <summary>
        /// Starts as a default InertiaProperty, which the accumulating helpers add onto.
        /// </summary>
        private InertiaProperty _total_inertia_m_kg = new InertiaProperty();
        private string _name;

        public Mesh ZeroPoseConvexHullMesh_mm
        {
            get
            {
                return _ZeroPoseConvexHullMesh_mm;
            }
            private set
            {
                _ZeroPoseConvexHullMesh_mm = value;
            }
        }
        public void Update_and_Set_ZeroPose_ConvexHullMesh() //after update mesh
        {
            ZeroPoseConvexHullMesh_mm = MeshConvexHullCal.Convex_Hull_Mesh(Links);
        }
        public List<Link> Links
        {
            get
            {
                return _robotMeshes;
            }
            set
            {
                _robotMeshes = value;
            }
        }
        public InertiaProperty Total_Inertia_m_kg
        {
            get
            {
                return _total_inertia_m_kg;
            }
            set
            {
                _total_inertia_m_kg = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Sums raw face counts, so a quad counts once here.
        /// </summary>
        public int FaceCount
        {
            get
            {
                int c = 0;
                foreach (var mesh in _robotMeshes)
                {
                    c += mesh.FaceCount;
                }
                return c;
            }
        }

        /// <summary>
        /// With meshcopy true, each Link converts implicitly to its Mesh and goes through the
        /// Link(Mesh, ...) constructor, so every mesh is duplicated. With meshcopy false, the
        /// caller's Link objects are shared. The hull is not computed here.
        /// </summary>
        public LinkGroup(List<Link> RobotMeshes, string name = "", bool meshcopy = true, bool EnableInertiaUpdate = true)
        {
            _robotMeshes = new List<Link>();
            if (meshcopy == true)
            {
                foreach (Link mesh in RobotMeshes)
                {
                    _robotMeshes.Add(new Link(mesh, mesh.DisplayMat, mesh.Name, mesh.Density_kg_m3));
                }
                if (EnableInertiaUpdate)
                {
                    Update_Linkgroup_Inertia_body();
                }
            }
            else
            {
                foreach (Link mesh in RobotMeshes)
                {
                    Links?.Add(mesh);
                }
                if (EnableInertiaUpdate)
                {
                    Update_Linkgroup_Inertia_body();
                }
            }


            Name = name;
        }
        /// <summary>
        /// Counts quads as two triangles across all Links, matching the split Link uses.
        /// </summary>
        private int GetTriNum()
        {
            //might not be coherent to the triangles in mesh. since no method to export that.
            int triNum = 0;
            foreach (var mesh in Links)
            {
                foreach (var item in mesh.GeoMesh_mm.Faces)
                {
                    if (item.IsTriangle)
                    {
                        triNum++;
                    }
                    else
                    {
                        triNum += 2;
                    }
                }
            }
            return triNum;
        }
        /// <summary>
        /// Adds onto the current total without resetting it first, so running it twice counts every
        /// Link twice.
        /// </summary>
        void Update_inertia_full(List<Link> li_rm, bool m = true)
        {
            foreach (Link mesh in li_rm)
            {
                Total_Inertia_m_kg = Total_Inertia_m_kg.AddInertia(mesh.Inertia_body_COM_aligned_world_m_kg);
            }
        }
        void Update_Inertia_add(List<Link> li_rm, bool m = true)
        {
            foreach (Link mesh in li_rm)
            {
                Total_Inertia_m_kg = Total_Inertia_m_kg.AddInertia(mesh.Inertia_body_COM_aligned_world_m_kg);
            }
        }

        /// <summary>
        /// Stores the given Links by reference and sums their inertia onto the field's initial
        /// default value; the hull stays null.
        /// </summary>
        public LinkGroup(params Link[] meshes)
        {
            Links = new List<Link>();
            foreach (Link linkmesh in meshes)
                Links.Add(linkmesh);
            Update_inertia_full(Links);
        }

        /// <summary>
        /// Computes the hull first and then the inertia, both from the decoded Links.
        /// </summary>
        public LinkGroup(byte[] res_mesh, DisplayMaterial disMat)
        {
            Links = ResMeshPack.ResToLinkGroup(res_mesh, disMat);
            Update_and_Set_ZeroPose_ConvexHullMesh();
            Update_Linkgroup_Inertia_body();
        }
        /// <summary>
        /// A one-argument call resolves to this overload, because C# prefers the candidate with no
        /// omitted optional parameters. Only the cached inertia follows the transform; the hull
        /// keeps its old pose.
        /// </summary>
        public void Transform_mm(Transform x_mm)
        {
            foreach (var item in Links)
            {
                item.Transform(x_mm);
            }
            _total_inertia_m_kg = _total_inertia_m_kg.ApplyTransform(x_mm);
        }
        /// <summary>
        /// With enable_inertia_update false, the meshes move but the cached total stays at the old
        /// pose until Update_Linkgroup_Inertia_body recomputes it.
        /// </summary>
        public void Transform_mm(Transform x_mm, bool enable_inertia_update = true)
        {
            foreach (var item in Links)
            {
                item.Transform(x_mm);
            }
            if (enable_inertia_update)
            {
                _total_inertia_m_kg = _total_inertia_m_kg.ApplyTransform(x_mm);
            }
        }
        public void Transform_mm_And_Update(Transform x_mm) //better not use it!
        {
            foreach (var item in Links)
            {
                item.Transform(x_mm);
            }
            _total_inertia_m_kg = _total_inertia_m_kg.ApplyTransform(x_mm);
            Update_and_Set_ZeroPose_ConvexHullMesh(); //convex hull mesh is computed after mesh transform
        }

        /// <summary>
        /// The appended Links are shared with the source group, not copied. Only their inertia,
        /// read at their current pose, is added to the existing total.
        /// </summary>
        public void Append_LinkGroup_And_Update(LinkGroup tobe_appended_linkgroup)
        {
            foreach (var item in tobe_appended_linkgroup.Links)
            {
                Links.Add(item);
            }
            Update_and_Set_ZeroPose_ConvexHullMesh();
            Update_Inertia_add(tobe_appended_linkgroup.Links);
        }

        /// <summary>
        /// Always duplicates meshes. With enable_inertia_update false, the copy's total is a
        /// default InertiaProperty rather than this group's value, and its hull is null.
        /// </summary>
        public LinkGroup DeepCopy(bool enable_inertia_update = true)
        {
            return new LinkGroup(Links, Name, true, enable_inertia_update);
        }

        /// <summary>
        /// Resets the total and recomputes it from each Link's current mesh, replacing any
        /// transforms applied to the cached value.
        /// </summary>
        public void Update_Linkgroup_Inertia_body()
        {
            Total_Inertia_m_kg = new InertiaProperty();
            foreach (Link mesh in Links)
            {
                Total_Inertia_m_kg = Total_Inertia_m_kg.AddInertia(mesh.Inertia_body_COM_aligned_world_m_kg);
            }
        }
        public override string ToString()
        {
            return $"[Name:{Name}][RbtMeshes:{Links.Count}][Faces:{FaceCount}]";
        }
    }
}
