using SYSALIN.Client;
using UnityEngine;

namespace SYSALIN.Client.Player.Input
{
    /// <summary>
    /// Takes the local player's input; holds the player it controls.
    /// </summary>
    public class PlayerInputController : MonoBehaviour
    {
        public ControlledPlayer LocalPlayer { get; set; } = new ControlledPlayer();
    }

    /// <summary>
    /// The player an input controller drives, and the cell it stands in.
    /// </summary>
    public class ControlledPlayer
    {
        public PlayerCell CellPosition { get; set; } = new PlayerCell();
    }

    /// <summary>
    /// The cell a player stands in, and its environment.
    /// </summary>
    public class PlayerCell
    {
        public Vector3Int Position;

        public CellEnvironment Env { get; set; } = new CellEnvironment();
    }
}
