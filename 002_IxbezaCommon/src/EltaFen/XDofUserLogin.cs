namespace EltaFen
{
    /// <summary>
    /// A user's machine identity and the product version.
    /// </summary>
    public class XDofUserLogin
    {
        public string MacAddress { get; set; }
        public string CPUID { get; set; }
        public string Version { get; set; }
    }
}
