using Gameplay.NPC.AI;
using UnityEngine;

public partial class GameControl
{
    /// <summary>
    /// The jumpers' void-jump routes as this client knows them.
    /// </summary>
    public static VoidJumpRouteData RouteData { get; } = new VoidJumpRouteData();

    /// <summary>
    /// Whole seconds of game time since the game started.
    /// </summary>
    public int ElapsedSeconds => Mathf.FloorToInt(Time.time);
}
