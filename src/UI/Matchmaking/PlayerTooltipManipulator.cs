using UnityEngine.UIElements;

namespace UI.Matchmaking
{
    /// <summary>
    /// Element of a player entry that carries the player's tooltip.
    /// </summary>
    public class PlayerTooltipManipulator : VisualElement
    {
        /// <summary>
        /// The data shown, or null before SetData.
        /// </summary>
        public PlayerTooltipData Data { get; private set; }

        /// <summary>
        /// Keeps the data and shows the name and time as the element's tooltip.
        /// </summary>
        public void SetData(PlayerTooltipData data)
        {
            Data = data;
            tooltip = data == null ? string.Empty : $"{data.DisplayName}\n{data.TimeStamp}";
        }

        public new class UxmlFactory : UxmlFactory<PlayerTooltipManipulator, UxmlTraits> { }
    }
}
