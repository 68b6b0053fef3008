using SYSALIN.Network;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Game event raised when the player's character has (re)spawned: it is raised on the
    /// <see cref="GameEventListener{T}"/> bus each time the spawn system reports a completed player spawn.
    /// </summary>
    public sealed class PlayerCharacterRespawnedEvent
    {
        static PlayerCharacterRespawnedEvent()
        {
            GameEventSystem.OnPlayerSpawningCompleted += () =>
                GameEventListener<PlayerCharacterRespawnedEvent>.Raise(new PlayerCharacterRespawnedEvent());
        }
    }
}
