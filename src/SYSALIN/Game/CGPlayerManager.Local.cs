using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Game
{
    public static partial class CGPlayerManager
    {
        /// <summary>
        /// The local player as a host of the game; null while there is none.
        /// </summary>
        public static CGPlayerHost LocalInstance => LocalPlayer.LocalAvatar != null ? new CGPlayerHost(LocalPlayer.LocalAvatar.transform) : null;
    }

    /// <summary>
    /// Where a player stands: its world status and its transform's state.
    /// </summary>
    public class CGPlayerHost
    {
        private readonly Transform _transform;

        public CGPlayerHost(Transform transform)
        {
            _transform = transform;
        }

        public PlayerWorldStatus WorldStatus => new PlayerWorldStatus(_transform.position);

        public PlayerTransformState PlayerTransform => new PlayerTransformState(_transform.rotation);
    }

    /// <summary>
    /// A player's place in the world.
    /// </summary>
    public class PlayerWorldStatus
    {
        public readonly Vector3 WorldPosition;

        public PlayerWorldStatus(Vector3 worldPosition)
        {
            WorldPosition = worldPosition;
        }

        public override string ToString() => $"World {WorldPosition}";
    }

    /// <summary>
    /// A player's rotation.
    /// </summary>
    public class PlayerTransformState
    {
        public readonly Quaternion Rotation;

        public PlayerTransformState(Quaternion rotation)
        {
            Rotation = rotation;
        }
    }
}
