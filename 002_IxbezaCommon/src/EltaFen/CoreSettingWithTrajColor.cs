/*
 * Holds trajectory display options: shown by default, and drawn in orange unless changed.
 */
using System.Drawing;

namespace EltaFen
{
    /// <summary>
    /// Trajectory preview settings.
    /// </summary>
    public class CoreSettingWithTrajColor
    {
        public bool IsShowTrajectory { get; set; } = true;
        public Color TrajColor { get; set; } = Color.Orange;
    }
}
