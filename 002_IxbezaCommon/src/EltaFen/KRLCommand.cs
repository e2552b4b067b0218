/*
 * Carries one raw line of robot program text as a command, printed as it stands.
 */
using MyCore;

namespace EltaFen
{
    /// <summary>
    /// One line of KUKA KRL text.
    /// </summary>
    public class KRLCommand : RobotCmd
    {
        public KRLCommand(string content)
        {
            Content = content;
        }

        public string Content { get; set; }

        public override RobotCmd DeepCopy()
        {
            return new KRLCommand(Content);
        }

        public override JSON_CMD ConvetToJSONCMD(int id)
        {
            // Raw text has no JSON form, so callers get null for this command.
            return null;
        }

        public override string ToString()
        {
            return Content;
        }
    }
}
