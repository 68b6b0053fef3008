using System;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Raised when the jump sequence is set, with a message and the object that set it.
    /// </summary>
    public class VoidJumpSequenceEvent
    {
        public event Action<string, object> Raised;

        public string LastMessage { get; private set; }

        public void Raise(string message, object sender)
        {
            LastMessage = message;
            Raised?.Invoke(message, sender);
        }
    }
}
