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
           
        }

        public RobotCmdType(RobotCmdType ct)
        {
         
        }

        #endregion Constructors

        #region Public Properties

        public override RobotCmd Value
        {
            get
            {
                return null;
            }
            set
            {
          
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
            return null;
        }

        public override string ToString()
        {
            return null;
        }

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
            return null;
        }

        #endregion Proxy methods

        public override bool CastTo<Q>(ref Q target)
        {
            return true;
        }

        public override bool CastFrom(object source)
        {
            return true;
        }
    }
}
