/*
 * Defines a sealed, assembly-internal exception that carries only a caller-supplied message.
 */
using System;

namespace SixEngine.Utility.Verifier
{
    internal sealed class IllegalImplementationException : Exception
    {
        public IllegalImplementationException(string message) : base(message)
        {

        }
    }
}
