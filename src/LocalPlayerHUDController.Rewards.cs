using System.Collections.Generic;
using UnityEngine.UIElements;

public partial class LocalPlayerHUDController
{
    /// <summary>
    /// The HUD element reward pop-ups are added to; null while the HUD has none.
    /// </summary>
    public static VisualElement RewardContainerRoot;

    private static readonly List<VisualElement> _rewardContainers = new List<VisualElement>();

    /// <summary>
    /// Adds a new reward pop-up container, with its "RewardGlow" element, to the rewards root and
    /// returns it; null when there is no controller or no rewards root.
    /// </summary>
    public static VisualElement CreateRewardContainer()
    {
        if (Instance == null || RewardContainerRoot == null)
        {
            return null;
        }

        var container = new VisualElement();
        var glow = new VisualElement();
        glow.name = "RewardGlow";
        container.Add(glow);
        RewardContainerRoot.Add(container);
        _rewardContainers.Add(container);
        return container;
    }

    /// <summary>
    /// Removes every reward pop-up container made by CreateRewardContainer.
    /// </summary>
    public static void ClearRewardContainers()
    {
        foreach (var container in _rewardContainers)
        {
            container.RemoveFromHierarchy();
        }

        _rewardContainers.Clear();
    }
}
