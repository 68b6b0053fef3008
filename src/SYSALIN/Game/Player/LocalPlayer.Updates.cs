using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's change notice: parts of its state report here when they change, and
    /// listeners of Updated learn which part it was.
    /// </summary>
    public partial class LocalPlayer
    {
        public event Action<UpdateFlags> Updated;

        public void OnUpdated(UpdateFlags flags)
        {
            Updated?.Invoke(flags);
        }
    }
}
