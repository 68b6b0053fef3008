using UnityEngine;

namespace Gameplay.Chat
{
    /// <summary>
    /// The channel a chat log entry was sent on.
    /// </summary>
    public partial struct Log
    {
        /// <summary>
        /// The channel the message went to; a log built from a sender and a message alone counts
        /// as GLOBAL.
        /// </summary>
        [SerializeField] public ChatContext chatReference;
    }
}
