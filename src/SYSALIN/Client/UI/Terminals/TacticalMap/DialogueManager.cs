using System.Collections.Generic;

namespace SYSALIN.Client
{
    /// <summary>
    /// The listeners that follow the dialogues; a listener leaves when it is disposed.
    /// </summary>
    public static class DialogueManager
    {
        public static readonly List<object> Listeners = new List<object>();

        public static void CleanupListener(object listener)
        {
            Listeners.Remove(listener);
        }
    }
}
