namespace EltaFen
{
    /// <summary>
    /// A serial robot arm.
    /// </summary>
    public abstract class Arm
    {
        public virtual string Name { get; set; }
    }
}
