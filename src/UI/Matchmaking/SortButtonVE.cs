using UnityEngine.UIElements;

namespace UI.Matchmaking
{
    /// <summary>
    /// Column header button of the room list. Its sort state (none, ascending, descending) is kept
    /// by the list and shown through one class per state on the button.
    /// </summary>
    public class SortButtonVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<SortButtonVE, UxmlTraits> { }

        public enum ESortState
        {
            None,
            Ascending,
            Descending
        }

        public const string ASCENDING_STYLE = "sort-button--ascending";
        public const string DESCENDING_STYLE = "sort-button--descending";

        public ESortState _currentState;

        public ESortState currentState
        {
            get => _currentState;
            set
            {
                _currentState = value;
                EnableInClassList(ASCENDING_STYLE, value == ESortState.Ascending);
                EnableInClassList(DESCENDING_STYLE, value == ESortState.Descending);
            }
        }
    }
}
