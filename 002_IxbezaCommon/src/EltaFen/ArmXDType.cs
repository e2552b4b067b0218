/*
 * Wraps an ArmXD as a Grasshopper value so arms can pass between components; a wrapper with no arm
 * is invalid.
 */
using System;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;

namespace EltaFen
{
    public class ArmXDType : GH_Goo<ArmXD>
    {
        public ArmXDType()
        {
        }

        public ArmXDType(ArmXD arm)
        {
            m_value = arm;
        }

        public override bool IsValid => m_value != null;
        public override string TypeName => "ArmXD";
        public override string TypeDescription => "串联机器人";

        public override IGH_Goo Duplicate()
        {
            // The duplicate gets its own deep clone of the arm, so changes to it don't reach the
            // original; a null arm stays null.
            return new ArmXDType(m_value?.DeepClone());
        }

        public override string ToString()
        {
            return m_value == null ? "null" : m_value.ToString();
        }
    }
}
