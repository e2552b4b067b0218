/*
 * Grasshopper goo wrapper for a RobotParallel, holding a RobotXD by default. ArmXD and ArmWrapper
 * inputs are wrapped in a new RobotXD, while RobotParallel values and other wrappers are shared by
 * reference. Saving and loading are delegated to the wrapped robot's SerializeComponets and
 * DeserializeComponets.
 */
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Newtonsoft.Json;

namespace EltaFen
{
    public class RobotParallelType : GH_Goo<RobotParallel>
    {
        public RobotParallelType()
        {
            Value = new RobotXD();
        }
        public RobotParallelType(RobotParallel value)
        {
            Value = value;
        }
        public RobotParallelType(ArmXD arm)
        {
            Value = new RobotXD(arm);
        }
        public RobotParallelType(ArmWrapper robot)
        {
            Value = new RobotXD(robot);
        }

        public RobotParallelType(RobotParallelType robottype)
        {
            Value = robottype.Value;
        }

        public override RobotParallel Value { get; set; }
        public override bool IsValid => true;
        public override string TypeName => "RobotXDType";
        public override string TypeDescription => "RobotXDType";

        /// <summary>
        /// Shares the same robot instance.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new RobotParallelType(Value);
        }

        public override string ToString()
        {
            return "<[" + Value.ToString() + "]>";
        }

        public override bool Write(GH_IWriter writer)
        {
            Value.SerializeComponets(writer);
            return true;

        }
        /// <summary>
        /// Deserializes into whatever robot Value already holds; for the default constructor, that
        /// is a RobotXD.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            Value.DeserializeComponets(reader);

            return true;

        }

        public override object ScriptVariable()
        {
            return base.ScriptVariable();
        }

        public override bool CastTo<Q>(ref Q target)
        {
            return base.CastTo(ref target);
        }

        public override bool CastFrom(object source)
        {
            // Any goo other than this type is sent to the base cast before the ArmXD and
            // ArmWrapper checks, so those branches see only plain objects. Values from another
            // wrapper or a RobotParallel are shared, not copied.
            if (source is IGH_Goo && !(source is RobotParallelType))
                return base.CastFrom(source);
            else if (source is ArmXD)
            {
                var Arm = (ArmXD)source;
                Value = new RobotXD(Arm);
                return true;
            }
            else if (source is ArmWrapper)
            {
                var robot = (ArmWrapper)source;
                Value = new RobotXD(robot);
                return true;
            }
            else if (source is RobotParallelType)
            {
                var robottype = (RobotParallelType)source;
                Value = robottype.Value;
                return true;
            }
            else if (source is RobotParallel)
            {
                var robottype = (RobotParallel)source;
                Value = robottype;
                return true;
            }
            else
                return false;
        }
    }
}
