namespace MyCore
{
    /// <summary>
    /// A command for a connected device, serialized as JSON.
    /// </summary>
    public abstract class JSON_CMD
    {
        public JSONHeader Header { get; set; }
    }
}
