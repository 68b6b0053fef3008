using System;
using Gameplay.Atmosphere;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Where a player stands on a platform's grid: the room point of its cell.
    /// </summary>
    public readonly struct PlayerGridPosition
    {
        public PlayerGridPosition(RoomPoint roomPoint)
        {
            RoomPoint = roomPoint;
        }

        public RoomPoint RoomPoint { get; }
    }

    public partial class Player
    {
        private PlayerGridPosition _gridPosition;

        /// <summary>
        /// Raised with the new grid position each time the player moves to another grid cell.
        /// </summary>
        public event Action<PlayerGridPosition> OnPlayerPositionChanged;

        /// <summary>
        /// The player's cell on the platform grid; setting another cell tells the listeners.
        /// </summary>
        public PlayerGridPosition GridPosition
        {
            get => _gridPosition;
            set
            {
                if (_gridPosition.RoomPoint == value.RoomPoint)
                {
                    return;
                }
                _gridPosition = value;
                OnPlayerPositionChanged?.Invoke(value);
            }
        }
    }
}
