/*
 * Header of a JSON_CMD: a PACKID, a GUID, and the sender and receiver.
 */
namespace MyCore
{
    public class JSONHeader
    {
        public int PACKID { get; set; }
        public string GUID { get; set; }
        public JSONContent.ProjSender SENDER { get; set; }
        public JSONContent.ProjReceiver RECEIVER { get; set; }
    }
}
