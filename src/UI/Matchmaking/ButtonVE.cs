using System;
using UnityEngine.UIElements;

namespace UI.Matchmaking
{
    /// <summary>
    /// A clickable element of the menus: a click (or a navigation submit) calls OnClicked.
    /// </summary>
    public class ButtonVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<ButtonVE, UxmlTraits> { }

        public Action OnClicked;

        public ButtonVE()
        {
            focusable = true;
            RegisterCallback<ClickEvent>(_ => OnClicked?.Invoke());
            RegisterCallback<NavigationSubmitEvent>(_ => OnClicked?.Invoke());
        }
    }

    /// <summary>
    /// A row of the room list that can still be joined.
    /// </summary>
    public class AvailableListItemVE : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<AvailableListItemVE, UxmlTraits> { }

        /// <summary>
        /// The join token the rows share while rooms can be made; cleared when they can't.
        /// </summary>
        public static string CachedToken;
    }
}
