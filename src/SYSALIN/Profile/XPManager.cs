using System;

namespace SYSALIN.Profile
{
    /// <summary>
    /// A player's experience points.
    /// </summary>
    public class XPManager
    {
        public int XP { get; private set; }

        /// <summary>
        /// Raised with the new total when the experience changes and the change is announced.
        /// </summary>
        public event Action<int> OnXPChanged;

        /// <summary>
        /// Sets the total; listeners hear of it when notify is true and the total changed.
        /// </summary>
        public void SetXP(int xp, bool notify)
        {
            bool changed = XP != xp;
            XP = xp;
            if (notify && changed)
            {
                OnXPChanged?.Invoke(xp);
            }
        }
    }
}
