namespace MyCore
{
    /// <summary>
    /// Sets a digital output of a connected device.
    /// </summary>
    public class JSON_CMD_IO : JSON_CMD
    {
        public string CMD { get; set; }
        public string NAME { get; set; }
        public bool VALUE { get; set; }
    }
}
