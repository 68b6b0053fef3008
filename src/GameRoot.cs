using UnityEngine;

/// <summary>
/// The root of the running game: what the scene's parts look up about the local player.
/// </summary>
public partial class GameRoot
{
    /// <summary>
    /// The local player as the game root knows it: the object that acts for them in the world.
    /// </summary>
    public class LocalPlayerInfo
    {
        public GameObject actor => SYSALIN.Game.Player.LocalPlayer.Instance != null ? SYSALIN.Game.Player.LocalPlayer.Instance.gameObject : null;
    }

    public static GameRoot instance { get; } = new GameRoot();

    public readonly LocalPlayerInfo LocalPlayer = new LocalPlayerInfo();
}
