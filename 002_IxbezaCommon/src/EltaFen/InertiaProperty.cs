/*
 * Keeps a body's mass, centre of mass and inertia tensor in single-precision fields, with
 * double-precision properties that convert on each get and set. AddInertia merges two bodies into
 * one about their joint centre of mass, using the parallel-axis term from Steiner. ApplyTransform
 * moves a body by a transform in millimetres: it rotates the tensor and moves the centre of mass.
 */
using System;
using MyMath;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// Mass (kg), centre of mass (m) and inertia tensor about the centre of mass, axes aligned with the world (kg m^2).
    /// </summary>
    public class InertiaProperty
    {
        public Vec3f com_pos_under_body_m;
        public float com_mass_kg;
        public Matrix3x3f Inertia_tensor_4O_norot_m_kg_m2 = new Matrix3x3f();

        public double Volume { get; set; }
        public double SurfaceArea { get; set; }

        public Vector3d COM
        {
            get { return new Vector3d(com_pos_under_body_m.X, com_pos_under_body_m.Y, com_pos_under_body_m.Z); }
            set { com_pos_under_body_m = new Vec3f((float)value.X, (float)value.Y, (float)value.Z); }
        }

        public double Mass
        {
            get { return com_mass_kg; }
            set { com_mass_kg = (float)value; }
        }

        public Matrix Inertia
        {
            get
            {
                var m = new Matrix(3, 3);
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        m[i, j] = Inertia_tensor_4O_norot_m_kg_m2[i, j];
                return m;
            }
            set
            {
                Inertia_tensor_4O_norot_m_kg_m2 = new Matrix3x3f(
                    new Vec3f((float)value[0, 0], (float)value[0, 1], (float)value[0, 2]),
                    new Vec3f((float)value[1, 0], (float)value[1, 1], (float)value[1, 2]),
                    new Vec3f((float)value[2, 0], (float)value[2, 1], (float)value[2, 2]));
            }
        }

        /// <summary>
        /// m (|d|^2 E - d d^T): what the parallel-axis theorem adds to a tensor moved a distance d from the centre of mass.
        /// </summary>
        public static Matrix3x3f Steiner(Vec3f d_m, float mass_kg)
        {
            float d2 = Vec3f.Dot(d_m, d_m);
            var e = new Matrix3x3f(new Vec3f(d2, 0, 0), new Vec3f(0, d2, 0), new Vec3f(0, 0, d2));
            // Example: d = (1, 0, 0) m and 2 kg give diag(0, 2, 2), so nothing is added about the
            // axis along d.
            return (e - Vec3f.MultiplyOuter(d_m, d_m)) * mass_kg;
        }

        public InertiaProperty AddInertia(InertiaProperty other)
        {
            var res = new InertiaProperty { Volume = Volume + other.Volume, SurfaceArea = SurfaceArea + other.SurfaceArea };
            res.com_mass_kg = com_mass_kg + other.com_mass_kg;
            // With zero total mass the combined centre of mass is left unset, which avoids a
            // division by zero.
            if (res.com_mass_kg != 0)
                res.com_pos_under_body_m = (com_pos_under_body_m * com_mass_kg + other.com_pos_under_body_m * other.com_mass_kg) * (1 / res.com_mass_kg);
            Vec3f c = res.com_pos_under_body_m;
            // Each tensor is moved from its own centre of mass to the joint one c, and the two
            // results are summed. Two 1 kg points with zero tensors at (0,0,0) and (2,0,0) m give
            // c = (1,0,0) and diag(0, 2, 2).
            res.Inertia_tensor_4O_norot_m_kg_m2 = Inertia_tensor_4O_norot_m_kg_m2 + Steiner(com_pos_under_body_m - c, com_mass_kg)
                + other.Inertia_tensor_4O_norot_m_kg_m2 + Steiner(other.com_pos_under_body_m - c, other.com_mass_kg);
            return res;
        }

        public InertiaProperty ApplyTransform(Transform x_mm)
        {
            // The upper-left 3x3 block of the transform is taken as its rotation R.
            var r = new Matrix(3, 3);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] = x_mm[i, j];
            var rt = r.Duplicate();
            rt.Transpose();
            // The centre of mass is scaled to millimetres to match the transform, then moved,
            // translation included, then scaled back to metres. The tensor about it only rotates,
            // as R I R^T.
            Point3d c = x_mm * new Point3d(COM * MathF.M_TO_MM);
            return new InertiaProperty { Mass = Mass, Volume = Volume, SurfaceArea = SurfaceArea, COM = new Vector3d(c) * MathF.MM_TO_M, Inertia = r * Inertia * rt };
        }
    }
}
