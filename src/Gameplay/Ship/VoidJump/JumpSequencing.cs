using System;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The jump countdown as the world event shares it: whether the countdown runs ("True" or
    /// "False") and the server time it started at.
    /// </summary>
    [Serializable]
    public class JumpSequencing
    {
        /// <summary>
        /// A shared text value of the sequence.
        /// </summary>
        [Serializable]
        public class SequenceValue
        {
            public string Value;

            public SequenceValue(string value)
            {
                Value = value;
            }
        }

        public SequenceValue WorldEventStatus = new SequenceValue(bool.FalseString);
        public SequenceValue ActionParameter = new SequenceValue("0");
    }
}
