// Stand-in for Grasshopper (the plug-in host): the goo types that carry data between components.
using GH_IO.Serialization;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool IsValid { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        IGH_Goo Duplicate();
        bool CastFrom(object source);
        bool CastTo<Q>(ref Q target);
        object ScriptVariable();
        bool Write(GH_IWriter writer);
        bool Read(GH_IReader reader);
    }

    public interface IGH_GeometricGoo : IGH_Goo
    {
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected T m_value;

        protected GH_Goo()
        {
        }

        protected GH_Goo(T internal_data)
        {
            m_value = internal_data;
        }

        public virtual T Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public abstract bool IsValid { get; }
        public abstract string TypeName { get; }
        public abstract string TypeDescription { get; }
        public abstract IGH_Goo Duplicate();
        public abstract override string ToString();

        /// <summary>The host's default: no conversion is known.</summary>
        public virtual bool CastFrom(object source)
        {
            return false;
        }

        /// <summary>The host's default: succeeds when the value is a Q.</summary>
        public virtual bool CastTo<Q>(ref Q target)
        {
            if (Value is Q q)
            {
                target = q;
                return true;
            }
            return false;
        }

        public virtual object ScriptVariable()
        {
            return Value;
        }

        public virtual bool Write(GH_IWriter writer)
        {
            return true;
        }

        public virtual bool Read(GH_IReader reader)
        {
            return true;
        }
    }

    public class GH_Point : GH_Goo<Point3d>, IGH_GeometricGoo
    {
        public GH_Point()
        {
        }

        public GH_Point(Point3d point) : base(point)
        {
        }

        public override bool IsValid => m_value.IsValid;
        public override string TypeName => "Point";
        public override string TypeDescription => "A 3D point";
        public override IGH_Goo Duplicate() => new GH_Point(m_value);
        public override string ToString() => m_value.ToString();
    }

    public class GH_Curve : GH_Goo<Curve>, IGH_GeometricGoo
    {
        public GH_Curve()
        {
        }

        public GH_Curve(Curve curve) : base(curve)
        {
        }

        /// <summary>
        /// Any non-null curve counts as valid in this stub; Grasshopper's GH_Curve also requires
        /// the curve's own IsValid.
        /// </summary>
        public override bool IsValid => m_value != null;
        public override string TypeName => "Curve";
        public override string TypeDescription => "A curve";
        public override IGH_Goo Duplicate() => new GH_Curve(m_value == null ? null : (Curve)m_value.Duplicate());
        public override string ToString() => m_value == null ? "Null curve" : "Curve";
    }
}
