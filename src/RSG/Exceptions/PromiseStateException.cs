/*
 * A PromiseException subtype with no members of its own. Its constructors forward an optional
 * message and inner exception.
 */
using System;

namespace RSG.Exceptions
{
    public class PromiseStateException : PromiseException
    {
        public PromiseStateException()
        {
        }

        public PromiseStateException(string message) : base(message)
        {
        }

        public PromiseStateException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
