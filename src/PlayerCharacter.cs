using SYSALIN.Game.Player;
using UnityEngine;

/// <summary>
/// The local player's character as the play area reads it.
/// </summary>
public static class PlayerCharacter
{
    /// <summary>
    /// The local player's character object; null before it has spawned.
    /// </summary>
    public static GameObject LocalPlayerInstance
    {
        get
        {
            LocalPlayer player = LocalPlayer.Instance;
            return player != null ? player.gameObject : null;
        }
    }

    public static bool LocalPlayerCharacterSpawned => LocalPlayerInstance != null;
}
