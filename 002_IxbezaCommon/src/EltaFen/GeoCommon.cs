/*
 * Geometry helpers that turn Rhino meshes into mass properties and into MyMath face and rigid-body
 * types. Get_InertiaProperty_body_COM_Aligned_world_m_kg splits a mesh into disjoint pieces and
 * calls GetInertia_world_kg_m on each. It sums the world-frame tensors, averages the centre of
 * mass weighted by volume, and then shifts the tensor toward that centre. ConvertToRigidMesh uses
 * ConvertToFaces and the point converters to copy faces, normals and vertices as single-precision
 * Vec3f values.
 */
using MathNet.Numerics.LinearAlgebra;
using Microsoft.Win32;
using MyCore;
using MyMath;
using Newtonsoft.Json;
using Rhino;
using Rhino.Geometry;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static EltaFen.GeoCommon;

namespace EltaFen
{
    /// <summary>
    /// 提取几何公共方法
    /// </summary>
    public static class GeoCommon
    {
        /// <summary>
        /// 计算物体的惯性矩阵，并返回以质心坐标为原点的惯性矩阵
        /// </summary>
        /// <param name="mesh_m">mesh，单位为米</param>
        /// <param name="density_kg_m3">物体密度</param>
        /// <returns>惯量，单位kgm^2</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static InertiaProperty Get_InertiaProperty_body_COM_Aligned_world_m_kg(this Mesh mesh_m, double density_kg_m3)
        {
            InertiaProperty result = new InertiaProperty();
            double volume, surfaceArea, mass;
            Point3d Com_refto_world, region_COM_refto_world;
            Matrix inertiaProduct_refto_world;
            //获取体积等参数
            Mesh[] disjointedMeshes = mesh_m.SplitDisjointPieces();
            volume = 0;
            surfaceArea = 0;
            Com_refto_world = Point3d.Origin;
            inertiaProduct_refto_world = new Matrix(3, 3);
            foreach (Mesh region in disjointedMeshes)
            {
                region.Get_VolumeProperType_VAndCOM(out double region_volume, out region_COM_refto_world);
                Matrix region_inertiaProduct_refto_world = region.GetInertia_world_kg_m(density_kg_m3, out Point3d tmp_Com);
                // prev_volume is the weight of the pieces merged so far. Example: a first piece of
                // volume 2 at x 0 gives x 0, and a second piece of volume 6 at x 4 then gives (0*2
                // + 4*6) / 8 = 3.
                double prev_volume = volume;
                volume += region_volume;

                // On the first piece prev_volume is 0, so the centre becomes that piece's centre;
                // if the running volume is still 0, the division yields NaN.
                Com_refto_world.X = ((Com_refto_world.X * prev_volume) + (region_COM_refto_world.X * region_volume)) / volume;
                Com_refto_world.Y = ((Com_refto_world.Y * prev_volume) + (region_COM_refto_world.Y * region_volume)) / volume;
                Com_refto_world.Z = ((Com_refto_world.Z * prev_volume) + (region_COM_refto_world.Z * region_volume)) / volume;

                // Each tensor is taken about the world origin, so the tensors of separate pieces
                // can be added directly.
                inertiaProduct_refto_world += region_inertiaProduct_refto_world;
            }

            mass = volume * density_kg_m3;

            // Surface area comes from the whole mesh in one call rather than from the separate
            // pieces.
            mesh_m.Get_SurfaceProperType_AndCOM(out surfaceArea, out Point3d tmp);

            result.Inertia = inertiaProduct_refto_world;
            result.Volume = volume;
            result.SurfaceArea = surfaceArea;
            result.COM = Com_refto_world.ToVector3d();
            result.Mass = mass;
            // Subtracts the parallel-axis (Steiner) term built from the result's centre-of-mass
            // position and mass, moving the summed origin-based tensor to the centre of mass while
            // the axes stay aligned with the world.
            result.Inertia_tensor_4O_norot_m_kg_m2 -= InertiaProperty.Steiner(result.com_pos_under_body_m, result.com_mass_kg); //origin to centre of mass

            return result;
        }


        /// <summary>
        /// 计算物体相对于 世界坐标下的惯性矩阵
        /// </summary>
        /// <param name="mesh_m">mesh 单位米</param>
        /// <param name="density_kg_m3">密度</param>
        /// <param name="COM_refto_world_m">返回刚体的质心</param>
        /// <returns>惯量 单位kgm^2</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Matrix GetInertia_world_kg_m(this Mesh mesh_m, double density_kg_m3, out Point3d COM_refto_world_m)
        {
            Matrix inertiaProduct_kg_m_refworld = new Matrix(3, 3);
            // The centre is written through the out parameter before the null check, so callers
            // receive it even when a zero tensor is returned.
            mesh_m.Get_VolumeProperType_VAndCOM(out double volume, out COM_refto_world_m);

            //世界坐标系下的转动惯量和惯性积（单位密度）
            VolumeMassProperties massProperties = VolumeMassProperties.Compute(mesh_m);
            // If Rhino returns no mass properties, the caller receives an all-zero 3x3 tensor.
            if (massProperties == null)
            {
                return inertiaProduct_kg_m_refworld;
            }
            // Rhino reports these values for unit density, so each entry below is scaled by
            // density_kg_m3.
            Vector3d moments = massProperties.WorldCoordinatesMomentsOfInertia;
            Vector3d products = massProperties.WorldCoordinatesProductMoments;

            // Diagonal entries are the axial moments scaled to mass; a unit-density moment of 2
            // with density 1000 gives 2000 kg·m².
            inertiaProduct_kg_m_refworld[0, 0] = moments.X * density_kg_m3;
            inertiaProduct_kg_m_refworld[1, 1] = moments.Y * density_kg_m3;
            inertiaProduct_kg_m_refworld[2, 2] = moments.Z * density_kg_m3;
            // Off-diagonal entries are the negated product moments, mirrored to keep the tensor
            // symmetric: products X, Y and Z fill the xy, yz and zx pairs.
            inertiaProduct_kg_m_refworld[0, 1] = inertiaProduct_kg_m_refworld[1, 0] = -products.X * density_kg_m3;
            inertiaProduct_kg_m_refworld[1, 2] = inertiaProduct_kg_m_refworld[2, 1] = -products.Y * density_kg_m3;
            inertiaProduct_kg_m_refworld[2, 0] = inertiaProduct_kg_m_refworld[0, 2] = -products.Z * density_kg_m3;

            return inertiaProduct_kg_m_refworld;
        }

        /// <summary>
        /// 点Point3d转MyMath中定义的向量类型Vec3f
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vec3f ToVec3f(this Point3d p)
        {
            // Casting to float keeps only about seven significant digits, so large world
            // coordinates lose fine detail.
            return new Vec3f((float)p.X, (float)p.Y, (float)p.Z);
        }

        /// <summary>
        /// 点Point3d转Vector3d
        /// </summary>
        /// <param name="point">输入的点p</param>
        /// <returns>点p转向量vec</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3d ToVector3d(this Point3d point)
        {
            return new Vector3d(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// 向量vector3d转Point3d
        /// </summary>
        /// <param name="v">输入的向量vec</param>
        /// <returns>向量vec转点p</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point3d ToPoint3d(this Vector3d v)
        {
            return new Point3d(v.X, v.Y, v.Z);
        }

        /// <summary>
        /// Joins each mesh's faces in list order, so the face indices of later meshes are offset by
        /// the face counts of earlier ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Face> ConvertToFaces(this List<Mesh> meshes)
        {
            List<Face> all_faces = new List<Face>();
            foreach (var mesh in meshes)
            {
                all_faces.AddRange(mesh.ConvertToFaces());
            }

            return all_faces;
        }

        /// <summary>
        /// 将mesh转换为三角面列表(面的边数默认为3)。
        /// </summary>
        /// <param name="mesh"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Face> ConvertToFaces(this Mesh mesh)
        {
            List<Face> faces = new List<Face>();
            // Normals are read by face index, so FaceNormals must hold one entry per face.
            Vec3f[] fns = mesh.FaceNormals.ToVec3f();
            for (int i = 0; i < mesh.Faces.Count; i++)
            {
                MeshFace f = mesh.Faces[i];

                // Only corners A, B and C are read, so a quad face contributes the triangle of its
                // first three corners.
                faces.Add(new Face(new Vec3f[]
                {
                    mesh.Vertices[f.A].ToVec3f(),
                    mesh.Vertices[f.B].ToVec3f(),
                    mesh.Vertices[f.C].ToVec3f()
                }));
                // faces[i] is the face just added, because exactly one face is appended per
                // iteration.
                faces[i].Normal = fns[i];
            }
            return faces;
        }

        /// <summary>
        /// 将mesh转换为刚体
        /// </summary>
        /// <param name="mesh">输入的mesh</param>
        /// <param name="mass">输入的mesh质量</param>
        /// <param name="refInert">输入的mesh惯量</param>
        /// <returns>转换所得的刚体rigidmesh</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RigidMesh ConvertToRigidMesh(this Mesh mesh, double mass, Mat3x3 refInert)
        {
            // The given mass and reference inertia are stored as passed in and are not derived
            // from the mesh.
            RigidMesh result = new RigidMesh(mass);
            result.RefInert = refInert;
            result.LocalFaces.AddRange(mesh.ConvertToFaces());
            // Vertices come from the mesh vertex list, separately from the face corners copied
            // above.
            result.Vertex = mesh.Vertices.ToPoint3dList().ToVec3fList();

            return result;
        }
    }
}
