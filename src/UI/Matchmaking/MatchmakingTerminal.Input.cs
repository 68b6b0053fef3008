using Photon.Pun;

namespace UI.Matchmaking
{
    /// <summary>
    /// The matchmaking terminal's input: the primary button joins the selected room, the secondary
    /// closes the terminal, and the wheel moves the room selection. Also the room the terminal
    /// works in.
    /// </summary>
    public partial class MatchmakingTerminal
    {
        public InputManager inputManager;

        /// <summary>
        /// The room the local player is in; null outside a room.
        /// </summary>
        public string PlayerRoomId => PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom != null ? PhotonNetwork.CurrentRoom.Name : null;

        public void InitInputManager(InputManager manager)
        {
            inputManager = manager;
        }

        /// <summary>
        /// Joins the room selected in the list.
        /// </summary>
        public void ClickedPrimaryButton()
        {
            MatchmakingRoom room = matchMakingJoinPanel?.MatchList?.scrollList != null ? matchMakingJoinPanel.MatchList.GetSelectedRoom() : null;
            if (room != null)
            {
                matchMakingJoinPanel.RoomSelected(room);
            }
        }

        /// <summary>
        /// Stops listening and hides the terminal's panel.
        /// </summary>
        public void CloseUI()
        {
            OnLeaveUI();
            terminal?.DeActivate();
        }

        /// <summary>
        /// The wheel moves the room selection: up selects the previous room, down the next.
        /// </summary>
        public void ChangeSelectedServer(float delta)
        {
            matchMakingJoinPanel?.MoveSelection(delta > 0f ? -1 : 1);
        }
    }
}
