using UnityEngine.UIElements;

namespace UI.AstralMap
{
    /// <summary>
    /// The panel is an element of the galaxy map's and astral map's layouts.
    /// </summary>
    public partial class QuestProgressionPanel : VisualElement
    {
        public new class UxmlFactory : UxmlFactory<QuestProgressionPanel, UxmlTraits> { }
    }
}
