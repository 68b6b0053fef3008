/*
 * Builds the favor-rank screen: fills an exp bar from the profile manager's computed amounts,
 * builds the next level's reward box, and lists every rank in one of two panels with styles that
 * depend on the player's level and the chosen order. SwitchToAscending flips the order, fills the
 * target panel 350 ms later through SetPanelAscended, and tweens the two panels to each other's x
 * over one second with DOTween. After 1000 ms it resets their positions and rebuilds the reward
 * box, while switchingToAscending blocks a second switch. ResetRankStatus re-wires hover outline
 * and tooltip handlers on a reward box, and Enter scales the root's children from the panel
 * widths.
 */
using SYSALIN.Profile;
using SYSALIN.Ship.Modules;
using Client;
using Client.Player;
using DG.Tweening;
using Newtonsoft.Json;
using PlayFab;
using PlayFab.ClientModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UI.Core;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UIElements;
using UnityEngine.UIElements.Experimental;

public partial class RankingPanel : MonoBehaviour
{
    /// <summary>
    /// FormerlySerializedAs lets serialized data stored under the name RankEntry load into this
    /// field.
    /// </summary>
    [FormerlySerializedAs("RankEntry")]
    public VisualTreeAsset RankingEntry;
    public VisualTreeAsset UnlockedItem;
    public ScrollView      rankListScrollViewElement;

    /// <summary>
    /// Each SetPanelAscended call appends one entry per rank to this list.
    /// </summary>
    public readonly List<VisualElement> rankEntries = new();

    public VisualElement root;

    //The class we store to represent the exp bar for the favor menu.
    public RewardExpBar  expBar;
    public VisualElement leftPanel, rightPanel;
    public VisualElement nextFavorLevelVe;

    /// <summary>
    /// switchingToAscending marks a switch in progress; showingAscending holds the order currently
    /// shown.
    /// </summary>
    public bool switchingToAscending;

    private bool showingAscending;


    #region Favor Level Methods

    public IEnumerator Start()
    {
        // The coroutine yields once per frame until the profile's progress data is loaded.
        while (FaunaProfileManager.Instance.PlayerProgressData == null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Updates the value of the favor menu exp bar.
    /// </summary>
    public void UpdateXpBar()
    {
        // Item1 to Item4 are copied to current exp, max exp, start fill and end fill;
        // PlayerRankPanel uses Item3 as its bar value.
        Tuple<int, int, int, int> calculatedXpAmounts = FaunaProfileManager.Instance.CalculateExpToNextLevel();
        this.expBar.currentExp = calculatedXpAmounts.Item1;
        this.expBar.maxExp     = calculatedXpAmounts.Item2;
        this.expBar.startFill  = calculatedXpAmounts.Item3;
        this.expBar.endFill    = calculatedXpAmounts.Item4;
    }

    /// <summary>
    /// Builds the Next Level Rewards and adds them to the left panel on the favor menu.
    /// </summary>
    public void SetNextFavorLevel()
    {
        int rankIndex = this.GetLocalizedRank().Level;
        // The rank is shifted up by one, clamped at the last rank. For example, level 3 builds the
        // rewards for rank 4.
        rankIndex = Math.Min(rankIndex + 1, Globals._MAX_RANK - 1);

        // Clearing first keeps old reward boxes from stacking up with the new ones.
        this.nextFavorLevelVe.Clear();
        var rewards = this.SetFavorLevelReward(rankIndex, this.nextFavorLevelVe);
        // Each box gets its hover handlers wired through ResetRankStatus.
        rewards.ForEach(r => this.ResetRankStatus(r));
    }

    /// <summary>
    /// Builds a rank from data stored in the form of <see cref="FaunaRank"/>.
    /// </summary>
    /// <param name="favorLevel">The favor level.</param>
    /// <param name="holdingElement">The holding element that contains the generated Ranks.</param>
    /// <returns>A <see cref="List{TemplateContainer}"/> of Favor ranks that contains both text and image elements of the built rank.</returns>
    public List<TemplateContainer> SetFavorLevelReward(int favorLevel, VisualElement holdingElement)
    {
        FaunaRank rank = this.GetLocalizedRank(favorLevel);

        // A null or empty build becomes an empty list so callers can ForEach without a check.
        List<TemplateContainer> templateContainers = this.BuildRankBox(rank, holdingElement);

        if (templateContainers == null || templateContainers.Count == 0)
        {
            return new List<TemplateContainer>();
        }

        return templateContainers;
    }

    #endregion

    #region Ascending/Descending Methods

    /// <summary>
    /// Switches the current leaderboard between ascending and descending.
    /// </summary>
    public void SwitchToAscending()
    {
        if (this.switchingToAscending)
        {
            // A click during a running switch is ignored until the 1000 ms callback resets the
            // flag.
            return;
        }
        this.switchingToAscending = true;
        // Toggled before the panels are chosen, so the first call shows ascending in leftPanel.
        this.showingAscending     = !this.showingAscending;

        // The panels follow the order being shown: ascending uses leftPanel, descending uses
        // rightPanel.
        VisualElement panel          = this.showingAscending ? this.leftPanel : this.rightPanel;
        VisualElement oppositePanel  = this.showingAscending ? this.rightPanel : this.leftPanel;

        // Only the rank list scroll view is cleared here; the target panel's UnlockedList gets its
        // entries from SetPanelAscended.
        this.rankListScrollViewElement.Clear();

        var unlocks = panel.Q<ScrollView>("UnlockedList");
        // Filling waits 350 ms, part way into the one-second tween.
        unlocks.schedule.Execute(() => this.SetPanelAscended(panel, this.showingAscending)).ExecuteLater(350);

        var sequence = DOTween.Sequence();
        // Both moves are joined into one sequence so they run together, each panel heading to the
        // other's current x over one second.
        sequence.Join(oppositePanel.transform.DOLocalMoveX(panel.transform.position.x, 1));
        sequence.Join(panel.transform.DOMoveX(oppositePanel.transform.position.x, 1));

        // The 1000 ms delay matches the tween length.
        this.root.schedule.Execute(() => {
            // The flag was set to true above, so this toggle clears it and allows the next switch.
            this.switchingToAscending = !this.switchingToAscending;

            oppositePanel.transform.position = new Vector3(panel.transform.position.x, 0, 0);
            panel.transform.position         = new Vector3(0, 0, 0);

            this.nextFavorLevelVe.Clear();
            // Unlike SetNextFavorLevel, the current level is passed here without adding one.
            var rw           = this.SetFavorLevelReward(FaunaProfileManager.Instance.RankProgress.Level, this.nextFavorLevelVe);
            rw.ForEach(r => this.ResetRankStatus(r));
            this.rightPanel.SetEnabled(true);
            this.leftPanel.SetEnabled(true);
        }).ExecuteLater(1000);
    }

    /// <summary>
    /// Sets either panel to ascending or descending
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="ascended">If this panel has been set to ascending</param>
    public void SetPanelAscended(VisualElement panel, bool ascended)
    {
        var   orderIndicator = panel.Q<Label>("OrderIndicator");
        var   unlocks        = panel.Q<ScrollView>("UnlockedList");
        // The threshold is the player's level when ascending and one level higher when descending.
        // At level 3 ascending, ranks 0 to 3 get the card wrapper and "reward-completed" and later
        // ranks get "reward-locked"; descending the threshold is 4, so ranks 0 to 4 get
        // "reward-locked" with no progress class and ranks from 5 get the wrapper and
        // "reward-completed".
        var rankProgressLevel = FaunaProfileManager.Instance.RankProgress.Level + (ascended ? 0 : 1);
        // The bound is inclusive, giving one entry for each rank from 0 to _MAX_RANK - 1.
        for (int i = 0; i <= (Globals._MAX_RANK - 1); i++)
        {
            FaunaRank currentRank = this.GetLocalizedRank(i);

            bool orderedAscending = (i <= rankProgressLevel);

            var styles = ascended ? orderedAscending ? "faction-xp-data-card-wrapper" : "reward-locked"
                : orderedAscending ? "reward-locked" : "faction-xp-data-card-wrapper";

            var progressClass = ascended ? orderedAscending ? "reward-completed" : null
                : orderedAscending ? null : "reward-completed";

            unlocks.Add(RankingEntry.Instantiate());
            // The entry just added is the last child, so it is read back by that index.
            TemplateContainer rankEntry    = (TemplateContainer)unlocks.ElementAt(unlocks.childCount - 1);
            var               rewards      = rankEntry.Q<VisualElement>("Rewards");
            var               rankStatus   = rankEntry.Q<VisualElement>("XPRankStatus");
            var               rankMain     = rankEntry.Q<Label>("RankTitle");
            var               rankNumber   = rankEntry.Q<Label>("RankLevel");
            var               rankProgress = rankEntry.Q<ProgressBar>("RankProgress");

            rankNumber.text = currentRank.Level.ToString();
            rankNumber.AddToClassList("outline-gray-sharp");

            var localization = currentRank.Description.ToValue();
            // An empty description or one containing "Favor" is replaced by the rank's fallback
            // string.
            if (string.IsNullOrWhiteSpace(localization) || localization.Contains("Favor"))
                localization = currentRank.Description.FallbackString;
            // ToUpper runs after the color tag is inserted, so the tag text is upper-cased too;
            // enableRichText lets the label render it.
            localization        = localization.Replace("Neovandium", "<color=#3AF0BC>Neo</color>");
            localization        = localization.ToUpper();
            rankMain.text       = localization;
            rankMain.enableRichText = true;

            // Each entry's bar uses its own rank's earning thresholds but the same total earnings
            // value.
            rankProgress.highValue  = currentRank.HighEarningThreshold;
            rankProgress.lowValue   = currentRank.LowEarningThreshold;
            rankProgress.value      = FaunaProfileManager.Instance.RankProgress.TotalEarnings;
            // Costume and terminal-and-vessel unlocks are merged, treating a null list as empty
            // and dropping duplicates.
            var itemUnlocks = (currentRank.Unlocks.Costumes ?? new List<string>()).Concat(currentRank.Unlocks.TerminalAndVessel ?? new List<string>()).Distinct();
            List<string> list        = itemUnlocks.ToList();
            // The next rank's rewards go into this entry's Rewards element.
            var          rankAdd     = this.SetFavorLevelReward(i + 1, rewards);

            if (i < (Globals._MAX_RANK - 1))
            {
                // For non-final ranks, rank i's own rewards are built into the same element too,
                // and each next-rank box's AddSymbol shows Vector2.one when that build returned
                // boxes and Vector2.zero otherwise.
                Vector2  rewardCount = this.SetFavorLevelReward(i, rewards).Count != 0 ? Vector2.one : Vector2.zero;
                rankAdd.ForEach(a => a.Q<Label>("AddSymbol").text = rewardCount.ToString());
            }
            else
            {
                // The final rank shows Vector2.one in every AddSymbol.
                rankAdd.ForEach(r =>
                {
                    var count = r.Q<Label>("AddSymbol");

                    count.text = $"{Vector2.one}";
                });
            }

            this.rankEntries.Add(rankEntry);

            rankEntry.EnableInClassList(styles, true);
            rankEntry.AddToClassList(styles);

            // The rank status element gets a class only in the completed state.
            if (progressClass != null)
            {
                rankStatus.EnableInClassList(progressClass, true);
                rankStatus.AddToClassList(progressClass);
            }
        }
        // The arrow label reflects the order just built.
        orderIndicator.text = ascended ? FaunaRank.REWARD_ARROW_ASCENDING : FaunaRank.REWARD_ARROW_DESCENDING;
    }

    #endregion

    #region Util methods

    /// <summary>
    /// Resets the <see cref="FaunaRank"/> status when switching from Ascending to Descending and vice versa.
    /// </summary>
    /// <param name="templateContainer">The <see cref="TemplateContainer"/> to reset the status of.</param>
    public void ResetRankStatus(TemplateContainer templateContainer)
    {
        var rewardsSelector = templateContainer.Q<VisualElement>("Rewards");
        var rankMarkerSelector = templateContainer.Q<VisualElement>("RankMarker");
        var rankSelector = templateContainer.Q<Label>("RankTitle");
        var rankNumSelector = templateContainer.Q<Label>("RankLevel");
        var rankProgSelector = templateContainer.Q<ProgressBar>("RankProgress");

        // Removing the handlers before adding them again keeps repeated calls on the same box from
        // stacking duplicates, and removing one that is not registered has no effect. TrickleDown
        // handlers are removed with the matching TrickleDown argument, because removal is per
        // phase.
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription,
            TrickleDown.TrickleDown);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription,
            TrickleDown.TrickleDown);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription,
            TrickleDown.TrickleDown);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription,
            TrickleDown.TrickleDown);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite);
        templateContainer.UnregisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankPreview,
            TrickleDown.TrickleDown);
        templateContainer.UnregisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankPreview,
            TrickleDown.TrickleDown);
        // Every handler is registered on the container, with the sub-element passed as the
        // argument the handler receives. The rewards area gets only the outline handlers, and the
        // progress bar also gets the preview tooltip handlers.
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent, rewardsSelector);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite, rewardsSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription, rankMarkerSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent, rankMarkerSelector);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription, rankMarkerSelector,
            TrickleDown.TrickleDown);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite, rankMarkerSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription, rankSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent, rankSelector);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription, rankSelector,
            TrickleDown.TrickleDown);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite, rankSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription, rankNumSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent, rankNumSelector);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription, rankNumSelector,
            TrickleDown.TrickleDown);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite, rankNumSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankDescription, rankProgSelector);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankDescription, rankProgSelector,
            TrickleDown.TrickleDown);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(SetOutlineColorAccent, rankProgSelector);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(SetOutlineColorWhite, rankProgSelector);
        templateContainer.RegisterCallback<MouseOverEvent, VisualElement>(ShowTooltipRankPreview, rankProgSelector,
            TrickleDown.TrickleDown);
        templateContainer.RegisterCallback<MouseOutEvent, VisualElement>(HideTooltipRankPreview, rankProgSelector,
            TrickleDown.TrickleDown);
    }

    /// <summary>
    /// Enter animation for rank panel transitioning to main menu.
    /// This method is called when the geometry of the root element changes, indicating a layout change.
    /// It calculates the scaling factor based on the new widths of the rightPanel and root elements,
    /// then scales the content within the root element accordingly to create a smooth transition effect.
    /// </summary>
    /// <param name="evt">The GeometryChangedEvent containing old and new layout information.</param>
    public void Enter(GeometryChangedEvent evt)
    {
        // Returns when either element is not assigned.
        if (this.root == null || this.rightPanel == null)
            return;

        // The root's children are scaled by the right panel's share of the root width: 480 over
        // 1920 gives 0.25 on every axis.
        var diff  = (this.rightPanel.worldBound.width / this.root.worldBound.width);
        var scale = Vector3.one * diff;
        this.root.Children().ToList().ForEach(c => c.transform.scale = scale);
    }
    #endregion
}
