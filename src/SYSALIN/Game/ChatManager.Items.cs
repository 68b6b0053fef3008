using System;
using System.Collections.Generic;

namespace SYSALIN.Game
{
    public partial class ChatManager
    {
        /// <summary>
        /// The lines added to this client's chat, oldest first.
        /// </summary>
        public readonly List<string> ChatItems = new List<string>();

        /// <summary>
        /// Raised with each line added to the chat.
        /// </summary>
        public event Action<string> ChatItemAdded;

        /// <summary>
        /// Adds a chat line made from the template ({0}, {1} ... are the arguments).
        /// </summary>
        public void AddChatItem(string template, params object[] args)
        {
            string item = args == null || args.Length == 0 ? template : string.Format(template, args);
            ChatItems.Add(item);
            ChatItemAdded?.Invoke(item);
        }
    }
}
