using System;
using ToolClasses;

namespace PlatformSystem
{
    /// <summary>
    /// The platform the game runs on (its store and online services): whether it is available,
    /// and who is told when that changes.
    /// </summary>
    public partial class PlatformManager : Singleton<PlatformManager>
    {
        public event Action<bool> AvailabilityUpdated;

        public bool IsPlatformAvailable { get; private set; }

        public void SetAvailability(bool available)
        {
            if (IsPlatformAvailable == available) return;
            IsPlatformAvailable = available;
            AvailabilityUpdated?.Invoke(available);
        }
    }
}
