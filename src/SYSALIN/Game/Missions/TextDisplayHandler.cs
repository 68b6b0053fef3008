using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A text log on screen: the notices shown on it, in order, and whether each was marked
    /// important.
    /// </summary>
    public class TextDisplayHandler : MonoBehaviour
    {
        public readonly List<string> messages = new List<string>();
        public readonly List<bool> important = new List<bool>();

        public void NotificationDisplayMessage(string message, bool isImportant = false)
        {
            messages.Add(message);
            important.Add(isImportant);
        }
    }
}
