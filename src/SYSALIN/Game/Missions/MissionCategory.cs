using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The heading a group of missions is shown under; an objective may put its own text in place
    /// of the heading's and ask the display to refresh.
    /// </summary>
    public partial class MissionCategory
    {
        /// <summary>
        /// The text shown instead of the heading; null while none is set.
        /// </summary>
        public string TextOverload { get; private set; }

        /// <summary>
        /// Raised when the heading asks its display to show it again.
        /// </summary>
        public event Action Refreshed;

        public void SetTextOverload(string text)
        {
            TextOverload = text;
        }

        public void Refresh()
        {
            Refreshed?.Invoke();
        }
    }
}
