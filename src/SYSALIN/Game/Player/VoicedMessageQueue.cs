using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Voiced messages waiting to be played, first come first played.
    /// </summary>
    public class VoicedMessageQueue
    {
        public static VoicedMessageQueue _instance;

        public static VoicedMessageQueue I => _instance ??= new VoicedMessageQueue();

        public readonly Queue<Datas.VoicedMessage> messages = new Queue<Datas.VoicedMessage>();

        public void ReceiveMessage(Datas.VoicedMessage message)
        {
            messages.Enqueue(message);
        }

        /// <summary>
        /// The next message to play, or null when none waits.
        /// </summary>
        public Datas.VoicedMessage Next()
        {
            return messages.Count > 0 ? messages.Dequeue() : null;
        }
    }
}
