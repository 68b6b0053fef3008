using System;

namespace Gameplay
{
    /// <summary>
    /// The base of the game's own exceptions: a broken setup found at run time.
    /// </summary>
    public class CGExceptionBase : Exception
    {
        public CGExceptionBase(string message) : base(message)
        {
        }

        public CGExceptionBase(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
