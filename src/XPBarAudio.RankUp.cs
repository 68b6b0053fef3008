using System;
using System.Collections.Generic;
using UI.Core;
using UnityEngine.UIElements;

public partial class XPBarAudio
{
    /// <summary>
    /// Raised when the rank-up element is shown, with the unlocks it shows.
    /// </summary>
    public event Action<VisualElement, List<UnlockVE>> OnRankUpShown;

    /// <summary>
    /// Shows the rank-up element (when given) and the unlocks of the new rank.
    /// </summary>
    public void ShowRankUpElement(VisualElement rankUpElement, List<UnlockVE> unlocks)
    {
        if (rankUpElement != null)
            rankUpElement.style.display = DisplayStyle.Flex;

        if (unlocks != null)
        {
            foreach (UnlockVE unlock in unlocks)
                unlock.style.display = DisplayStyle.Flex;
        }

        OnRankUpShown?.Invoke(rankUpElement, unlocks);
    }
}
