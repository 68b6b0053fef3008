using System.Collections.Generic;

namespace SYSALIN.Game
{
    public partial class ClientGame
    {
        public partial class SessionView
        {
            /// <summary>
            /// Prompts waiting to be shown above the interaction panel, oldest first, each with
            /// whether it stays until dismissed.
            /// </summary>
            public readonly Queue<KeyValuePair<string, bool>> InteractAbovePanelQueue = new Queue<KeyValuePair<string, bool>>();

            /// <summary>
            /// Queues a prompt to show above the interaction panel.
            /// </summary>
            public void QueueInteractAbovePanel(string text, bool persistent)
            {
                InteractAbovePanelQueue.Enqueue(new KeyValuePair<string, bool>(text, persistent));
            }
        }
    }
}
