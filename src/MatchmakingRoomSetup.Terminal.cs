using ExitGames.Client.Photon;
using Gameplay.Terminals;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.UIElements;

/// <summary>
/// The room setup as a terminal runs it: its fields found on the terminal's panel, kept in line
/// with the room the player is in.
/// </summary>
public partial class MatchmakingRoomSetup
{
    public TerminalScreen terminal;

    /// <summary>
    /// Finds the fields on the terminal's panel (where not set already) and hears them.
    /// </summary>
    public void Init(TerminalScreen screen)
    {
        terminal = screen;
        VisualElement root = screen != null && screen.uiDoc != null ? screen.uiDoc.rootVisualElement : null;
        if (root != null)
        {
            roomNameInput ??= root.Q<TextField>("room-name-input");
            playerLimitInput ??= root.Q<SliderInt>("player-limit-input");
        }

        inputBlockManipulator ??= new InputBlockManipuator();
        if (roomNameInput != null)
        {
            roomNameInput.RegisterCallback<FocusInEvent>(RoomNameTextFocus);
            roomNameInput.RegisterCallback<FocusOutEvent>(RoomNameChanged);
        }

        RefreshFromRoom();
    }

    /// <summary>
    /// Each frame the input block follows the typing: typing with no block shows the virtual
    /// keyboard and blocks; a block left after typing ended hides the keyboard again.
    /// </summary>
    public void OnUpdate()
    {
        if (inputBlockManipulator != null && TextFieldFocused != inputBlockManipulator.IsBlocking)
        {
            EnableDisableFields();
        }
    }

    /// <summary>
    /// The fields take input only while the terminal's panel is active; hiding it ends typing.
    /// </summary>
    public void OnActiveChanged(bool isActive)
    {
        roomNameInput?.SetEnabled(isActive);
        playerLimitInput?.SetEnabled(isActive);
        if (!isActive)
        {
            TextFieldFocused = false;
        }
        else
        {
            RefreshFromRoom();
        }
    }

    public void OnPlayerEnteredRoom(Player newPlayer)
    {
        RefreshFromRoom();
    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {
        RefreshFromRoom();
    }

    public void OnRoomPropertiesChanged(Hashtable propertiesThatChanged)
    {
        RefreshFromRoom();
    }

    /// <summary>
    /// The player limit can't go below the players in the room and shows the room's limit.
    /// </summary>
    public void RefreshFromRoom()
    {
        Room room = PhotonNetwork.CurrentRoom;
        if (room == null || playerLimitInput == null)
        {
            return;
        }

        playerLimitInput.lowValue = System.Math.Max(1, room.PlayerCount);
        if (room.MaxPlayers > 0)
        {
            playerLimitInput.SetValueWithoutNotify(room.MaxPlayers);
        }
    }
}
