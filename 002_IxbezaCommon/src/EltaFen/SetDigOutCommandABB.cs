/*
 * The ABB constructor passes the output name and its on/off value unchanged to the base command.
 */
using System.Runtime.CompilerServices;

namespace EltaFen
{
    public partial class SetDigOutCommandABB
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetDigOutCommandABB(string digName, bool digBool) : base(digName, digBool)
        {
        }
    }
}
