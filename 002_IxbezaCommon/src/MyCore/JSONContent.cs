/*
 * This is the body of a move command sent as JSON. It holds the external axes, payload, stiffness,
 * speed, joints, tool and the command name, with enums for the sending and receiving projects.
 */
using EltaFen;

namespace MyCore
{
    public class JSONContent
    {
        public enum ProjSender
        {
            SellaVia3Dp
        }

        public enum ProjReceiver
        {
            KUKA,
            ABB,
            UR
        }

        public EAValue EXAX { get; set; }
        public float[] PAYLOAD { get; set; }
        public float[] stiff { get; set; }
        public JSON_Speed SPEED { get; set; }
        public float[] JOINT { get; set; }
        public double Z_INDEX { get; set; }
        public float[] TOOL { get; set; }
        public string CMD { get; set; }
    }
}
