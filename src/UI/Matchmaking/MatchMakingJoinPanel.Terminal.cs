using UnityEngine.InputSystem;
using UnityEngine.UIElements;

namespace UI.Matchmaking
{
    public partial class MatchMakingJoinPanel
    {
        /// <summary>
        /// The layout of one room row; with it Init also builds the room list.
        /// </summary>
        public VisualTreeAsset entryPrefab;

        /// <summary>
        /// Readies the panel: its buttons, and the room list, set up once however often the panel is
        /// readied (picking a room joins it, opening it shows its actions menu).
        /// </summary>
        public void Init()
        {
            ButtonSetup();
            MatchList ??= new MatchmakingList();
            MatchList.OnRoomSelected = RoomSelected;
            MatchList.OnRoomOpened = OpenActionsMenu;
            if (entryPrefab != null && _root != null && MatchList.scrollList == null)
            {
                MatchList.ListSetup(_root, entryPrefab);
            }
        }

        /// <summary>
        /// Shown or hidden: the list is refreshed when shown, and the actions menu closes when hidden.
        /// </summary>
        public void OnActiveChanged(bool isActive)
        {
            SetActive(isActive);
            if (MatchList?.scrollList != null)
            {
                MatchList.OnActiveChanged(isActive);
            }

            if (!isActive && roomActionsMenu != null)
            {
                CloseActionsMenu();
            }
        }

        public void OnNext(InputAction.CallbackContext context)
        {
            MoveSelection(1);
        }

        public void OnPrev(InputAction.CallbackContext context)
        {
            MoveSelection(-1);
        }

        /// <summary>
        /// Moves the list's selection by the step, staying within the listed rooms; with nothing
        /// selected the first room is taken.
        /// </summary>
        public void MoveSelection(int step)
        {
            var list = MatchList?.scrollList;
            if (list?.SortableData == null || list.SortableData.Count == 0)
            {
                return;
            }

            int index = list.SelectedItem != null ? list.SortableData.IndexOf(list.SelectedItem) : -1;
            index = index < 0 ? 0 : System.Math.Max(0, System.Math.Min(list.SortableData.Count - 1, index + step));
            list.SetSelected(index);
        }
    }
}
