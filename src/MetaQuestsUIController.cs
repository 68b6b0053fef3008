/*
 * Shows meta quest entries in the career list and supplies the progress, completion, claim and
 * reward data that CareerUIBase asks for. Init subscribes to the TerminalScreen's panel activation
 * event and OnDestroy unsubscribes, and each activation refreshes the countdown labels. A quest's
 * CompletionRequirement chooses its mode: a nonzero value reads a statistic metric, and zero reads
 * the per-key progress record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Terminals;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

public class MetaQuestsUIController : CareerUIBase<MetaquestContainer, Metaquest, MetaquestDef, MetaQuestsUIController.MetaQuestEntry>
{
    public bool _panelActive;
    public TerminalScreen _terminalScreen;
    
    public override void Init()
    {
        base.Init();
        // If no TerminalScreen is found, no handler is attached and timers are not refreshed on
        // activation.
        _terminalScreen = gameObject.FindComponent<TerminalScreen>(true);
        if(_terminalScreen)
            _terminalScreen.OnPanelActivationChanged += OnPanelActiveChanged;
    }
    public void OnDestroy() {
        if(_terminalScreen)
            _terminalScreen.OnPanelActivationChanged -= OnPanelActiveChanged;
    }

    public void OnPanelActiveChanged(bool active)
    {
        // The flag is recorded on every change, but timers refresh only when the panel turns on.
        _panelActive = active;
        if (active)
            UpdateEntryTimers();
    }


    /// <summary>
    /// Only entries already created are in Entries, so a quest that has not been shown yet gets no
    /// timer.
    /// </summary>
    public void UpdateEntryTimers()
    {
        // Only quests without a statistic goal (CompletionRequirement 0) that have an expiration get a
        // countdown.
        foreach(var (def, entry) in Entries)
        if(def.Asset.CompletionRequirement == 0 && def.Asset.Expiration is { ExpirationTime: var expiration })
        {
            // The countdown reads days:hours:minutes:seconds with each field padded to two digits;
            // for example, 1 day 2 h 3 min 4 s left gives "01:02:03:04". After expiry, remaining
            // is negative.
            var remaining = expiration - DateTime.UtcNow;
            entry.TimerLabel.text = string.Format("{0:00}:{1:00}:{2:00}:{3:00}", Math.Floor(remaining.TotalDays), remaining.Hours, remaining.Minutes, remaining.Seconds);
        }
    }

    #region UI

    /// <summary>
    /// A quest is shown only when the account bank data is valid and the quest belongs to the
    /// MetaQuest chain.
    /// </summary>
    public override bool ShouldShowTask(MetaquestDef taskDef) => PlayerAccountInventory.AccountBankData.IsValid 
                                                                 && taskDef.Asset.QuestChainType == QuestChainType.MetaQuest;

    /// <summary>
    /// The new entry's Root is the MetaquestRoot element of a fresh clone of EntryPrefab.
    /// </summary>
    public override MetaQuestEntry InstantiateNewEntry() => new(){Root = EntryPrefab.Instantiate().Q("MetaquestRoot"),};


    #endregion
    

    #region GetTaskData

    /// <summary>
    /// Always succeeds and returns the quest's own context info.
    /// </summary>
    public override bool TryGetContextInfo(MetaquestDef taskDef, out IResourceAssetContextInfo info)
    {
        info = taskDef.Asset.GetContextInfo();
        return true;
    }


    /// <summary>
    /// Nonzero CompletionRequirement means progress comes from a statistic value; zero means a per-key
    /// progress count.
    /// </summary>
    public override int GetProgress(MetaquestDef def) => 
        def.Asset.CompletionRequirement != 0 
            ? def.Asset.CompletionMetric.GetProgress() 
            : def.Asset.Progress(def.ProgressKey).GetCount();

    /// <summary>
    /// A zero requirement becomes 1, so per-key quests show progress out of 1 and the base class's
    /// bar width never divides by zero.
    /// </summary>
    public override int GetCompletionRequirement(Metaquest task) => task.CompletionRequirement != 0 ? task.CompletionRequirement : 1;

    public override List<IPresentableResourceAsset> GetRewardPresentables(Metaquest task) => task.GetRewards().ToList();

    /// <summary>
    /// Uses "&gt; 0" where the others use "!= 0", so a negative CompletionRequirement falls back to the
    /// per-key completion flag.
    /// </summary>
    public override bool IsCompleted(MetaquestDef def) => def.Asset.CompletionRequirement > 0 ? def.Asset.CompletionMetric.GetProgress() >= def.Asset.CompletionRequirement : def.Asset.Progress(def.ProgressKey).IsComplete;

    /// <summary>
    /// The claimed state always comes from the per-key progress record, whatever the completion
    /// mode.
    /// </summary>
    public override bool IsClaimed(MetaquestDef def) =>  def.Asset.Progress(def.ProgressKey).IsClaimed;

    #endregion

    public class MetaQuestEntry : CareerEntryBase
    {
        /// <summary>
        /// Filled in by UpdateEntryTimers for quests that have an expiration and no statistic goal.
        /// </summary>
        public Label TimerLabel;
    }
}
