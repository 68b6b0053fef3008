using System;

namespace SYSALIN.Game
{
    /// <summary>
    /// One reality the players can be in: whether it is the root one and the main one, and the
    /// notice that the players' reality changed.
    /// </summary>
    public class Reality
    {
        public event Action OnRealityChanged;

        public bool IsRoot = true;
        public bool IsMain = true;
    }
}
