/*
 * Two string constants for the command type, the first in English and the second in Chinese.
 */
namespace EltaFen
{
    public partial class RobotCmdType
    {
        public const string CMDN = "RobotCmd";
        public const string CMDD = "机器人指令";
    }
}
