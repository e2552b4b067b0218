namespace EltaFen
{
    /// <summary>
    /// A machine's MAC address and the product version.
    /// </summary>
    public class QUALEREN_MacAddr_Ver
    {
        public string MacAddr { get; set; }
        public string Ver { get; set; }
    }
}
