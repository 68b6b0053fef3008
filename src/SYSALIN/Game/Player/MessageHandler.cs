using System;
using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Passes system messages to the server's listeners and keeps the ones sent.
    /// </summary>
    public static class MessageHandler
    {
        public static readonly List<SystemMessage> Sent = new List<SystemMessage>();

        public static event Action<SystemMessage> OnServerMessage;

        public static void SendServerMessage(SystemMessage message)
        {
            Sent.Add(message);
            OnServerMessage?.Invoke(message);
        }
    }
}
