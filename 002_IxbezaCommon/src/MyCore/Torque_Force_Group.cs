using System.Collections.Generic;

namespace MyCore
{
    /// <summary>
    /// The torques (N m) and forces (N) of a robot's joints.
    /// </summary>
    public class Torque_Force_Group
    {
        public Torque_Force_Group(List<double> torques_N_m, List<double> forces_N)
        {
            Torques_N_m = torques_N_m;
            Forces_N = forces_N;
        }

        public List<double> Torques_N_m { get; set; }
        public List<double> Forces_N { get; set; }

        public override string ToString()
        {
            return $"Torques_N_m: [{string.Join(", ", Torques_N_m)}] Forces_N: [{string.Join(", ", Forces_N)}]";
        }
    }
}
