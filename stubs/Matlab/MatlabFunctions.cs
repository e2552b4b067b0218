// Stand-in for the MATLAB-compiled Matlab.MatlabFunctions: mass properties of a closed triangle mesh.
using System;

namespace Matlab
{
    public static class MatlabFunctions
    {
        // v: 12 numbers per triangle (three vertices, then 3 unused); I: one flag per triangle (unused).
        // Returns Ixx, Iyy, Izz about the origin, centre of mass x, y, z, mass, and (Ixy, Ixz, Iyz) about the origin.
        public static Tuple<double, double, double, double, double, double, double, Tuple<double, double, double>> MeshInfo(double[] v, double[] I, double density)
        {
            if (v == null)
            {
                throw new ArgumentNullException(nameof(v));
            }

            double vol = 0, sx = 0, sy = 0, sz = 0;
            double sxx = 0, syy = 0, szz = 0, sxy = 0, sxz = 0, syz = 0;
            int count = v.Length / 12;
            for (int t = 0; t < count; t++)
            {
                int k = t * 12;
                double ax = v[k], ay = v[k + 1], az = v[k + 2];
                double bx = v[k + 3], by = v[k + 4], bz = v[k + 5];
                double cx = v[k + 6], cy = v[k + 7], cz = v[k + 8];

                // Signed volume of the tetrahedron (origin, a, b, c).
                double det = ax * (by * cz - bz * cy) - ay * (bx * cz - bz * cx) + az * (bx * cy - by * cx);
                double tv = det / 6.0;
                double tx = ax + bx + cx, ty = ay + by + cy, tz = az + bz + cz;

                vol += tv;
                sx += tv * tx / 4.0;
                sy += tv * ty / 4.0;
                sz += tv * tz / 4.0;

                // Integral of p_i * p_j over a tetrahedron with one vertex at the origin:
                // V/20 * (sum_k a_ki a_kj + (sum_k a_ki)(sum_k a_kj)).
                double f = tv / 20.0;
                sxx += f * (ax * ax + bx * bx + cx * cx + tx * tx);
                syy += f * (ay * ay + by * by + cy * cy + ty * ty);
                szz += f * (az * az + bz * bz + cz * cz + tz * tz);
                sxy += f * (ax * ay + bx * by + cx * cy + tx * ty);
                sxz += f * (ax * az + bx * bz + cx * cz + tx * tz);
                syz += f * (ay * az + by * bz + cy * cz + ty * tz);
            }

            double mass = density * vol;
            double comX = vol != 0 ? sx / vol : 0;
            double comY = vol != 0 ? sy / vol : 0;
            double comZ = vol != 0 ? sz / vol : 0;

            double ixx = density * (syy + szz);
            double iyy = density * (sxx + szz);
            double izz = density * (sxx + syy);
            double ixy = -density * sxy;
            double ixz = -density * sxz;
            double iyz = -density * syz;

            return new Tuple<double, double, double, double, double, double, double, Tuple<double, double, double>>(
                ixx, iyy, izz, comX, comY, comZ, mass, new Tuple<double, double, double>(ixy, ixz, iyz));
        }
    }
}
