/*
 * An exception type that only carries a message, passed unchanged to Exception.
 */
using System;

namespace FUCore.FUException
{
    public class CoreException : Exception
    {
        public CoreException(string message) : base(message)
        {
        }
    }
}
