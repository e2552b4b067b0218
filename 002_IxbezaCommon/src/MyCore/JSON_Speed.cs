/*
 * Copies the four speeds of a MovementVel into settable properties. The orientation speed comes
 * from OriVel_deg_s, so it is in degrees per second.
 */
using EltaFen;

namespace MyCore
{
    public class JSON_Speed
    {
        public JSON_Speed(MovementVel vel)
        {
            LineVel = vel.LineVel;
            OriVel = vel.OriVel_deg_s;
            EALineVel = vel.EALineVel;
            EAOriVel = vel.EAOriVel;
        }

        public double LineVel { get; set; }
        public double OriVel { get; set; }
        public double EALineVel { get; set; }
        public double EAOriVel { get; set; }
    }
}
