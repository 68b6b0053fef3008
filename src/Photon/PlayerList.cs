using UnityEngine;

/// <summary>
/// The list of players of the room in the menu, with the local player's ready state.
/// </summary>
public partial class PlayerList : MonoBehaviour
{
    public static PlayerList Instance => MonoSingleton<PlayerList>.Instance;

    public bool isReadyToGo;
}
