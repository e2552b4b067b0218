namespace EltaFen
{
    /// <summary>
    /// Which rotation of the tool matters: all, or all but the one about its X, Y or Z axis.
    /// </summary>
    public enum ToolUsage
    {
        All_Axis,
        No_X_Axis,
        No_Y_Axis,
        No_Z_Axis
    }
}
