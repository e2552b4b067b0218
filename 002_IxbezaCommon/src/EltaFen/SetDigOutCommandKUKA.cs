/*
 * The KUKA constructor hands the digital output name and its on/off value straight to the base
 * command.
 */
using System.Runtime.CompilerServices;

namespace EltaFen
{
    public partial class SetDigOutCommandKUKA
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SetDigOutCommandKUKA(string digName, bool digBool) : base(digName, digBool)
        {
        }
    }
}
