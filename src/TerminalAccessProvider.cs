using SYSALIN.Game.Player;
using UnityEngine;

/// <summary>
/// Gives a terminal the managers of the player using it: those set on it, or the local
/// player's.
/// </summary>
public class TerminalAccessProvider : MonoBehaviour
{
    private PlayerClusterManager _playerClusterManager;

    public PlayerClusterManager PlayerClusterManager
    {
        get => _playerClusterManager ??= PlayerManager.instance.localPlayer.manager;
        set => _playerClusterManager = value;
    }
}
