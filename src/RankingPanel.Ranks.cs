using System.Collections.Generic;
using System.Linq;
using ResourceAssets;
using UnityEngine.UIElements;

public partial class RankingPanel
{
    /// <summary>
    /// Shown while the pointer is over a rank's title, number, marker or progress.
    /// </summary>
    public VisualElement rankDescriptionTooltip;

    /// <summary>
    /// Shown while the pointer is over a rank's progress bar.
    /// </summary>
    public VisualElement rankPreviewTooltip;

    public const string OutlineAccentClass = "outline-accent";
    public const string OutlineWhiteClass = "outline-white";

    /// <summary>
    /// The player's current rank.
    /// </summary>
    public FaunaRank GetLocalizedRank()
    {
        return GetLocalizedRank(FaunaProfileManager.Instance.RankProgress.Level);
    }

    /// <summary>
    /// The rank of the given level, named "Rank {level}", with the items whose unlock needs exactly
    /// that rank.
    /// </summary>
    public FaunaRank GetLocalizedRank(int level)
    {
        var description = new DefaultableLocalizedString();
        description.SetRaw($"Rank {level}");
        var rank = new FaunaRank(level, description);

        var container = UnlockContainer.Instance;
        if (container != null && container.Assets != null)
        {
            rank.Unlocks.Costumes = container.Assets
                .Where(def => def != null && def.UnlockOptions != null && def.UnlockOptions.RankRequirement == level)
                .Select(def => def.GUID.ToString())
                .ToList();
        }

        return rank;
    }

    /// <summary>
    /// Adds one UnlockedItem entry per item the rank unlocks to the holding element, each named
    /// after its item id; none without an UnlockedItem template.
    /// </summary>
    public List<TemplateContainer> BuildRankBox(FaunaRank rank, VisualElement holdingElement)
    {
        var built = new List<TemplateContainer>();
        if (rank == null || holdingElement == null || UnlockedItem == null)
        {
            return built;
        }

        IEnumerable<string> items = (rank.Unlocks.Costumes ?? new List<string>())
            .Concat(rank.Unlocks.TerminalAndVessel ?? new List<string>())
            .Distinct();
        foreach (string item in items)
        {
            TemplateContainer entry = UnlockedItem.Instantiate();
            entry.name = item;
            holdingElement.Add(entry);
            built.Add(entry);
        }

        return built;
    }

    public void SetOutlineColorAccent(MouseOverEvent evt, VisualElement target)
    {
        target?.RemoveFromClassList(OutlineWhiteClass);
        target?.AddToClassList(OutlineAccentClass);
    }

    public void SetOutlineColorWhite(MouseOutEvent evt, VisualElement target)
    {
        target?.RemoveFromClassList(OutlineAccentClass);
        target?.AddToClassList(OutlineWhiteClass);
    }

    public void ShowTooltipRankDescription(MouseOverEvent evt, VisualElement target)
    {
        SetShown(rankDescriptionTooltip, true);
    }

    public void HideTooltipRankDescription(MouseOutEvent evt, VisualElement target)
    {
        SetShown(rankDescriptionTooltip, false);
    }

    public void ShowTooltipRankPreview(MouseOverEvent evt, VisualElement target)
    {
        SetShown(rankPreviewTooltip, true);
    }

    public void HideTooltipRankPreview(MouseOutEvent evt, VisualElement target)
    {
        SetShown(rankPreviewTooltip, false);
    }

    private static void SetShown(VisualElement element, bool shown)
    {
        if (element != null)
        {
            element.style.display = shown ? DisplayStyle.Flex : DisplayStyle.None;
        }
    }
}
