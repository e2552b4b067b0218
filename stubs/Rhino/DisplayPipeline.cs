// Stand-in for RhinoCommon (the Rhino 3D CAD host): Rhino.Display.DisplayPipeline. There is no viewport here;
// the pipeline records what it is asked to draw in Drawn.
using System.Collections.Generic;
using Rhino.Geometry;

namespace Rhino.Display
{
    public class DisplayPipeline
    {
        /// <summary>One entry per draw call: the method name and its arguments.</summary>
        public List<KeyValuePair<string, object[]>> Drawn { get; } = new List<KeyValuePair<string, object[]>>();

        public void DrawMeshShaded(Mesh mesh, DisplayMaterial material)
        {
            Drawn.Add(new KeyValuePair<string, object[]>(nameof(DrawMeshShaded), new object[] { mesh, material }));
        }

        public void DrawLines(IEnumerable<Line> lines, System.Drawing.Color color)
        {
            Drawn.Add(new KeyValuePair<string, object[]>(nameof(DrawLines), new object[] { lines, color }));
        }
    }
}
