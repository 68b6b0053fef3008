using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// The debug chat: the lines written to it, in order.
    /// </summary>
    public static class DebugChat
    {
        public static readonly List<string> Lines = new List<string>();

        public static void AddText(string text)
        {
            Lines.Add(text);
        }
    }
}
