// Stand-in for Grasshopper (the plug-in host): what a component hands to the library (its data access and its
// preview arguments, both implemented by the host) and the document object base.
using System.Collections.Generic;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Display;

namespace Grasshopper.Kernel
{
    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetData<T>(string name, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataList<T>(string name, List<T> list);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
        bool GetDataTree<T>(string name, out GH_Structure<T> tree) where T : IGH_Goo;
    }

    public interface IGH_PreviewArgs
    {
        DisplayPipeline Pipeline { get; }
    }

    public interface IGH_PreviewObject
    {
        bool Hidden { get; set; }
    }

    public abstract class GH_DocumentObject
    {
        /// <summary>Asks the viewports to redraw this object's preview; there are none here.</summary>
        public void ExpirePreview(bool redraw)
        {
        }
    }
}
