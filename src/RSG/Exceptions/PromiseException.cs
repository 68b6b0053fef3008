using System;

namespace RSG.Exceptions
{
    /// <summary>
    /// Base class for the errors that promises raise.
    /// </summary>
    public class PromiseException : Exception
    {
        public PromiseException()
        {
        }

        public PromiseException(string message) : base(message)
        {
        }

        public PromiseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
