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

        public InertiaProperty AddInertia(InertiaProperty other)
        {
            throw new NotImplementedException("J3");
        }

        public InertiaProperty ApplyTransform(Transform x_mm)
        {
            throw new NotImplementedException("J3");
        }
    }
}
