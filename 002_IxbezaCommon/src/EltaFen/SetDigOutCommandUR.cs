/*
 * The UR constructor forwards the output name and its boolean value unchanged to the base command.
 */
using System.Runtime.CompilerServices;

namespace EltaFen
{
    public partial class SetDigOutCommandUR
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetDigOutCommandUR(string digName, bool digBool) : base(digName, digBool)
        {
        }
    }
}
