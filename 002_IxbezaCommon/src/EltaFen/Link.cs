/*
 * Treats a millimetre mesh as one rigid body part with a display material, name and density, and
 * works out its mass properties when asked. The inertia getter splits every face into triangles
 * and passes their vertices and the density to Matlab.MatlabFunctions.MeshInfo. It then converts
 * the returned mass, centre of mass and tensor to SI units and shifts the tensor to the centre of
 * mass. Nothing is cached, so the next read after Transform reflects the moved mesh. Render and
 * the implicit conversion both use the held mesh instance itself.
 */
using System;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using Rhino.Display;
using GH_IO.Serialization;
using MyMath;

namespace EltaFen
{
    public class Link
    {
        /// <summary>
        /// Geometry in millimetres. It is null after the parameterless constructor, and FaceCount,
        /// ToString, Render and the inertia getter all dereference it.
        /// </summary>
        private Mesh _GeoMesh_mm;
        public DisplayMaterial DisplayMat;

        public Mesh GeoMesh_mm
        {
            get
            {
                return _GeoMesh_mm;
            }
            set
            {
                _GeoMesh_mm = value;
            }
        }
        private string _name;
        private double _Density_kg_m3;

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
        public double Density_kg_m3
        {
            get { return _Density_kg_m3; }
            set { _Density_kg_m3 = value; }
        }

        /// <summary>
        /// Inertia about the centre of mass with axes parallel to the world axes, in metres and
        /// kilograms. Every read rebuilds the triangle arrays and calls MeshInfo again, so reading
        /// it in a loop repeats the whole mesh integration.
        /// </summary>
        public InertiaProperty Inertia_body_COM_aligned_world_m_kg
        {
            get
            {
                //must be retransformed when mesh transformed
                Mesh m = GeoMesh_mm;
                InertiaProperty res = new InertiaProperty();


                // The array sizes rely on GetTriNum counting faces exactly as this loop does: one
                // slot for a triangle and two for a quad, so k ends equal to triNum.
                int triNum = GetTriNum();
                // Twelve doubles are reserved per triangle, but only the first nine (three
                // vertices times XYZ) are written.
                double[] v = new double[12 * triNum];
                // One flag per triangle: the first triangle of each face stores whether
                // GetFaceVertices returned true (1 or 0), and the second triangle of a quad always
                // stores 0.
                double[] I = new double[triNum];
                int k = 0;
                for (int i = 0; i < m.Faces.Count; i++)
                {


                    var face = m.Faces[i];
                    if (face.IsTriangle)
                    {
                        I[k] = m.Faces.GetFaceVertices(i, out var p0, out var p1, out var p2, out var p3) ? 1 : 0;
                        v[12 * k] = p0.X;
                        v[12 * k + 1] = p0.Y;
                        v[12 * k + 2] = p0.Z;
                        v[12 * k + 3] = p1.X;
                        v[12 * k + 4] = p1.Y;
                        v[12 * k + 5] = p1.Z;
                        v[12 * k + 6] = p2.X;
                        v[12 * k + 7] = p2.Y;
                        v[12 * k + 8] = p2.Z;

                        k += 1;
                    }
                    else
                    {
                        // A quad is split along its p0–p2 diagonal into (p0,p1,p2) and (p0,p2,p3),
                        // both keeping the face's winding.
                        I[k] = m.Faces.GetFaceVertices(i, out var p0, out var p1, out var p2, out var p3) ? 1 : 0;
                        v[12 * k] = p0.X;
                        v[12 * k + 1] = p0.Y;
                        v[12 * k + 2] = p0.Z;
                        v[12 * k + 3] = p1.X;
                        v[12 * k + 4] = p1.Y;
                        v[12 * k + 5] = p1.Z;
                        v[12 * k + 6] = p2.X;
                        v[12 * k + 7] = p2.Y;
                        v[12 * k + 8] = p2.Z;

                        k += 1;

                        I[k] = 0;
                        v[12 * k] = p0.X;
                        v[12 * k + 1] = p0.Y;
                        v[12 * k + 2] = p0.Z;
                        v[12 * k + 3] = p2.X;
                        v[12 * k + 4] = p2.Y;
                        v[12 * k + 5] = p2.Z;
                        v[12 * k + 6] = p3.X;
                        v[12 * k + 7] = p3.Y;
                        v[12 * k + 8] = p3.Z;
                        k += 1;


                    }
                }

                // MeshInfo is given g/cm³, so kg/m³ is divided by 1000; for example, the default
                // 1000 kg/m³ becomes 1 g/cm³.
                double density_g_cm3 = Density_kg_m3 / 1000;

                // As used below, Item1–Item3 are the diagonal tensor terms, Rest.Item1–Rest.Item3
                // the off-diagonal terms, Item4–Item6 the centre of mass in mm, and Item7 the mass
                // in g/cm³·mm³.
                var inertia = Matlab.MatlabFunctions.MeshInfo(v, I, density_g_cm3);

                Vec3f com_coordinated_m = new Vec3f((float)(inertia.Item4 * MyMath.MathF.MM_TO_M), (float)(inertia.Item5 * MyMath.MathF.MM_TO_M), (float)(inertia.Item6 * MyMath.MathF.MM_TO_M)); //mm to m
                res.com_pos_under_body_m = com_coordinated_m;
                // One g/cm³·mm³ is 1e-6 kg, which is the mm-to-m factor squared; for example, 1
                // g/cm³ over 1e6 mm³ gives 1 kg.
                res.com_mass_kg = (float)(inertia.Item7 * MyMath.MathF.MM_TO_M * MyMath.MathF.MM_TO_M); //g/cm^3*mm^3 to kg

                MyMath.Matrix3x3f mat = new MyMath.Matrix3x3f();
                // The matrix is symmetric: Rest.Item1 fills (1,2) and (2,1), Rest.Item2 fills
                // (1,3) and (3,1), and Rest.Item3 fills (2,3) and (3,2).
                mat.row1 = new Vec3f((float)inertia.Item1, (float)inertia.Rest.Item1, (float)inertia.Rest.Item2);
                mat.row2 = new Vec3f((float)inertia.Rest.Item1, (float)inertia.Item2, (float)inertia.Rest.Item3);
                mat.row3 = new Vec3f((float)inertia.Rest.Item2, (float)inertia.Rest.Item3, (float)inertia.Item3);

                mat *= MyMath.MathF.MM_TO_M * MyMath.MathF.MM_TO_M * MyMath.MathF.MM_TO_M * MyMath.MathF.MM_TO_M; //g/cm^3*mm^5 to kg m^2
                float dis2 = Vec3f.Dot(com_coordinated_m, com_coordinated_m);
                MyMath.Matrix3x3f detmat = new MyMath.Matrix3x3f();
                detmat.row1 = new Vec3f(dis2, 0, 0);
                detmat.row2 = new Vec3f(0, dis2, 0);
                detmat.row3 = new Vec3f(0, 0, dis2);
                // Shifts the tensor from the mesh origin to the centre of mass using I_com =
                // I_origin − m(|c|²E − c cᵀ). For c = (1,0,0) m and m = 2 kg, 2 kg·m² is removed
                // from the yy and zz terms and xx is unchanged.
                res.Inertia_tensor_4O_norot_m_kg_m2 = mat - (detmat - Vec3f.MultiplyOuter(com_coordinated_m, com_coordinated_m)) * res.com_mass_kg; //via steiner's thorem


                return res;
            }
        }
        public int FaceCount
        {
            get
            {
                return _GeoMesh_mm.Faces.Count;
            }
        }

        private int GetTriNum()
        {
            //might not be coherent to the triangles in mesh. since no method to export that.
            int triNum = 0;
            foreach (var item in _GeoMesh_mm.Faces)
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
            return triNum;
        }

        public Link()
        {

        }
        /// <summary>
        /// With mesh_copy false, both Links hold the same Mesh, so transforming one moves the
        /// other. Only Diffuse is carried into a fresh DisplayMaterial, and reading it requires the
        /// source to have a material.
        /// </summary>
        public Link(Link source_singlelink, bool mesh_copy = true)
        {
            DisplayMat = new DisplayMaterial();
            if (mesh_copy == true)
            {
                GeoMesh_mm = (Mesh)source_singlelink._GeoMesh_mm.Duplicate();
                DisplayMat.Diffuse = source_singlelink.DisplayMat.Diffuse;
            }
            else
            {
                GeoMesh_mm = source_singlelink._GeoMesh_mm;
                DisplayMat.Diffuse = source_singlelink.DisplayMat.Diffuse;
            }
            Name = source_singlelink.Name;
            Density_kg_m3 = source_singlelink.Density_kg_m3;
        }
        public Link(DisplayMaterial disMat, string n = null, double density_kg_m3 = 1000)
        {
            DisplayMat = disMat;
            Name = n;
            Density_kg_m3 = density_kg_m3;
        }
        /// <summary>
        /// Duplicates the mesh so that later Transform calls leave the caller's geometry where it
        /// was.
        /// </summary>
        public Link(Mesh mesh_mm, DisplayMaterial disMat, string n = null,  double density_kg_m3 = 1000)
        {
            GeoMesh_mm = (Mesh)mesh_mm.Duplicate();
            DisplayMat = disMat;
            Name = n;
            Density_kg_m3 = density_kg_m3;
        }
        public Link(byte[] res_mesh, DisplayMaterial disMat, string n = null, double density_kg_m3 = 1000)
        {
            GeoMesh_mm = ResMeshPack.ResToMesh(res_mesh);
            DisplayMat = disMat;
            Name = n;
            Density_kg_m3 = density_kg_m3;
        }
        /// <summary>
        /// Mutates the mesh in place; if a mesh is shared through the copy constructor, every Link
        /// sharing it moves.
        /// </summary>
        public virtual void Transform(Transform tf_mm)
        {
            GeoMesh_mm.Transform(tf_mm);
        }
        public virtual void Render(IGH_PreviewArgs args, bool isError = false)
        {
            if (isError == true)
            {
                args.Pipeline.DrawMeshShaded(GeoMesh_mm, new DisplayMaterial(System.Drawing.Color.Red));
            }
            else
            {
                args.Pipeline.DrawMeshShaded(GeoMesh_mm, DisplayMat);
            }

        }

        /// <summary>
        /// Returns the held mesh, not a duplicate, so edits to the result change this Link.
        /// </summary>
        public static implicit operator Mesh(Link robotMesh)
        {
            return robotMesh.GeoMesh_mm;
        }

        public override string ToString()
        {
            return $"[Name:{Name}][Faces:{GeoMesh_mm.Faces.Count}]";
        }
    }
}
