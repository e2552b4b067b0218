using EltaFen;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;

namespace EltaFen
{
    /// <summary>
    /// please do not modify this class!
    /// </summary>
    public partial class RobotCmdType : GH_Goo<RobotCmd>
    {
        #region Constructors

        public RobotCmdType()
        {
            
        }

        public RobotCmdType(RobotCmd c)
        {
            // The command is stored by reference, so later edits to c show through this goo.
            m_value = c;
        }

        public RobotCmdType(RobotCmdType ct)
        {
            // This shares ct's command rather than copying it; Duplicate is the deep copy.
            m_value = ct.Value;
        }

        #endregion Constructors

        #region Public Properties

        public override RobotCmd Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not this goo is valid. Instances that are not valid
        /// will be rejected by Grasshopper, so make sure you perform the necessary validation in
        /// this method before returning! If the test is too hard,
        /// we just assume it worked and return true, just like we do here.
        /// </summary>
        public override bool IsValid => true;

        public override string TypeName => CMDN;

        public override string TypeDescription => CMDD;

        #endregion Public Properties

        #region Proxy methods

        public override IGH_Goo Duplicate()
        {
            // A deep copy keeps duplicated goo from sharing one mutable command. A null value
            // stays null.
            return new RobotCmdType(m_value?.DeepCopy());
        }

        public override string ToString()
        {
            return m_value == null ? "null" : m_value.ToString();
        }

        /// <summary>
        /// Nothing is written or read, yet both report success, so the command is not kept in a
        /// saved document.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }

        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return true;
        }

        public override object ScriptVariable()
        {
            return m_value;
        }

        #endregion Proxy methods

        public override bool CastTo<Q>(ref Q target)
        {
            // Only the casts of the base class apply.
            return base.CastTo(ref target);
        }

        public override bool CastFrom(object source)
        {
            if (source is RobotCmd cmd)
            {
                // The same instance is wrapped, without a copy.
                m_value = cmd;
                return true;
            }
            return base.CastFrom(source);
        }
    }
}
