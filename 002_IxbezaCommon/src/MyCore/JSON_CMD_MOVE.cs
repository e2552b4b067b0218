/*
 * A move command whose JSON body is a JSONContent stored in Content.
 */
namespace MyCore
{
    public class JSON_CMD_MOVE : JSON_CMD
    {
        public JSONContent Content { get; set; }
    }
}
