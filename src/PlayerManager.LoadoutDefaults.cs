using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    public partial class PlayerManager
    {
        public partial class PlayerBehaviour
        {
            /// <summary>
            /// The containers of the items the local player has equipped.
            /// </summary>
            public readonly LoadoutDefaults loadoutDefaults = new LoadoutDefaults();
        }
    }

    /// <summary>
    /// A player's equipped items: whole-suit containers and multi-slot containers.
    /// </summary>
    public class LoadoutDefaults
    {
        public readonly List<DefaultContainerRef<IUnlockableDataContainer>> defaultsWholeSuits = new List<DefaultContainerRef<IUnlockableDataContainer>>();
        public readonly List<DefaultContainerRef<IDefaultableMultiSlotContainer>> defaultsMultislot = new List<DefaultContainerRef<IDefaultableMultiSlotContainer>>();
    }

    /// <summary>
    /// Holds one container.
    /// </summary>
    public class DefaultContainerRef<T> where T : class
    {
        public T container;

        public T Get() => container;
    }
}
