using System.Collections.Generic;
using SYSALIN.Network;
using SYSALIN.Ship.Object;
using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's resources by type: the amounts stored on the player ship it is aboard,
    /// and for each type a channel that tells the new amount when it changes.
    /// </summary>
    public class PlayerResourceInventory
    {
        /// <summary>
        /// One resource type of the inventory and the news of its amount.
        /// </summary>
        public class ResourceInfo
        {
            public readonly ResourceType Type;

            public readonly Channel<int> OnInventoryChanged = new Channel<int>();

            public ResourceInfo(ResourceType type)
            {
                Type = type;
            }
        }

        public readonly LocalPlayer _player;
        public readonly Dictionary<ResourceType, ResourceInfo> _infos = new Dictionary<ResourceType, ResourceInfo>();

        public PlayerResourceInventory(LocalPlayer player)
        {
            _player = player;
        }

        public ResourceInfo GetResourceInfo(ResourceType type)
        {
            if (!_infos.TryGetValue(type, out var info))
            {
                info = new ResourceInfo(type);
                _infos[type] = info;
            }
            return info;
        }

        /// <summary>
        /// How much of the resource the player ship the player is aboard stores; 0 off a ship.
        /// </summary>
        public int GetAmount(ResourceType type)
        {
            var ship = _player != null ? LocalPlayer.GetPlayerShip(_player.AttachedSpacecraft) : null;
            return ship != null && ship.LocalSpaceStorage.TryGetExistingResourceData(type, out var data) ? data.Amount : 0;
        }
    }
}
