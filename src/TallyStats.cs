/*
 * Fills the tally screen's session statistics panel from session data. Init finds the panel's
 * labels under CG_Root.UIRoot, applies win or failure colours, and adds mutators and selected
 * traits to the list. It then writes the objective count, session time, deaths, rewards, kill
 * breakdown and damage. IncrementCompletedObjectives raises the objective count afterward, one per
 * call, as survivor-mode objectives are tallied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client;
using SYSALIN.Client.UI.Tally;

using SYSALIN.Client.UserData;
using FMODUnity;
using Opsive.UltimateCharacterController.Camera;
using Opsive.UltimateCharacterController.Objects.ItemAssist.Aim;
using Opsive.UltimateCharacterController.Traits;
using PlayFab;
using PlayFab.ClientModels;
using TMPro;
using UI.Core;
using Gameplay.Quests;
using UnityEngine;
using UnityEngine.UIElements;
using VisualTreeAsset = UnityEngine.UIElements.VisualTreeAsset;

public class TallyStats
{
    public const string SHOW_MUTATORS_STYLE = "tally-show-mutators";

    public VisualElement _root;
    public MutatorsElementListVE _mutatorsList;
    public Label _completedObjectives,
        _sessionLength,
        _playerDeaths,
        _damageInflicted,
        _damageTaken,
        _alloys,
        _biomass;
    public Label _enemiesKilled, _swarmers, _specialists, _bosses;
    /// <summary>
    /// Starts from the count Init computes, and survivor-mode tallies add to it.
    /// </summary>
    public int _completedObjectivesCount;
    public bool _isSurvivorQuest;

    public void Init(GameResults results)
    {
        _root = CG_Root.UIRoot.Q<VisualElement>("TallyStats");
        var widgetContainer = _root.Q("widget-container");
        _root.Q<NewsArticlesDropdown>().SetCategory(NewsArticlesDropdown.Categories.Tally);
        _completedObjectives =
            widgetContainer.Q<VisualElement>("completed-objectives-value").Q<Label>();
        _sessionLength = widgetContainer.Q<VisualElement>("session-length-value").Q<Label>();
        _playerDeaths = widgetContainer.Q<VisualElement>("player-deaths-value").Q<Label>();
        _damageInflicted = widgetContainer.Q<VisualElement>("damage-inflicted-value").Q<Label>();
        _damageTaken = widgetContainer.Q<VisualElement>("damage-taken-value").Q<Label>();
        _alloys = widgetContainer.Q<VisualElement>("alloys-rewarded-value").Q<Label>();
        _biomass = widgetContainer.Q<VisualElement>("biomass-rewarded-value").Q<Label>();

        _enemiesKilled = widgetContainer.Q<VisualElement>("enemies-killed-value").Q<Label>();
        _swarmers = widgetContainer.Q<VisualElement>("swarmers-value").Q<Label>();
        _specialists = widgetContainer.Q<VisualElement>("specialists-value").Q<Label>();
        _bosses = widgetContainer.Q<VisualElement>("bosses-value").Q<Label>();

        // GameResults.Win chooses the success or failure colour classes for the whole panel.
        if (results.Win)
        {
            _root.AddToClassList("alternate-success-colors");
        }
        else
        {
            _root.AddToClassList("alternate-failure-colors");
        }

        VisualElement _spaceArena = CG_Root.UIRoot.Q<VisualElement>("SpaceSplash");
        _isSurvivorQuest = results.Result == QuestResult.SurvivorWin;

        _mutatorsList = _root.Q<MutatorsElementListVE>();
        _mutatorsList.AddItems(SessionInfo.ActiveMutators);

        var string_traits = new List<string>();

        // For the quest whose description equals this string, the count is fixed per mode, such as
        // 7 for FreePlay and 2 for RankedMenace. Other modes and other quests use the total sector
        // count.
        _completedObjectivesCount = SessionInfo.Quest.description == "b1beb7076fb654681a53ce5fda3d1fad"
            ? SessionInfo.Sector.Mode switch
            {
                QuestProgressMode.FreePlay => 7,

                QuestProgressMode.RankedMenace => 2,

                QuestProgressMode.RankedWar => 3,

                QuestProgressMode.RankedConquest => 4,

                _ => SessionInfo.totalSectorCount,
            }
            : SessionInfo.totalSectorCount;

        var endlessQuest = SessionManager.Instance.Sector.GetAssignedQuest<EndlessQuest>();
        // An endless quest replaces the count with its difficulty and sets the splash background
        // to the quest's image.
        if (endlessQuest != null)
        {
            _spaceArena.style.backgroundImage = new StyleBackground(
                endlessQuest.BackgroundImage
            );
            string_traits = endlessQuest
                .ExtraTraits
                .Select(x => StarTreeItemExtensions.SearchTraitAsOf(x))
                .ToList();
            _completedObjectivesCount = endlessQuest.Difficulty;
        }

        _completedObjectives.text = $"{_completedObjectivesCount!}";
        // Shown as the time elapsed since the session started, a slash, then the mission's time
        // limit.
        _sessionLength.text = $"{SessionInfo.StartTime.GetTimeElapsedText(DateTime.UtcNow)} / {TribeSessionManager.Instance.TotalMissionSecondsIfMissionAllowsLong.GetCountdownText()}";
        // Local and multiplayer death counts are added together.
        _playerDeaths.text = $"{(SessionInfo.PlayerDeathCount + SessionInfo.MultiPlayerDeathCount())}";
        var enemiesKilledUi =
            CG_Root.UIRoot.Q("player-ui-container").Q("TallyStats").Q("enemies-killed-value");
        _enemiesKilled.text = SessionInfo.UnremarkableCount.ToString();

        // These copy the text already present in labels under enemies-killed-value in
        // player-ui-container. The kill records below replace them when KillCount is available.
        _swarmers.text = enemiesKilledUi.Q("swarmers-value").Q<Label>().text;
        _specialists.text = enemiesKilledUi.Q("specialists-value").Q<Label>().text;
        _bosses.text = enemiesKilledUi.Q("bosses-value").Q<Label>().text;

        _mutatorsList.AddItems(SessionInfo.Instance.results.selectedTraits);
        {
            _alloys.text = $"{SessionInfo.Instance.AlloysRewarded}";
            _biomass.text = $"{SessionInfo.Instance.BiomassRewarded}";
        }
        // Without a KillCount instance, the failure goes to ExceptionLedger and the labels keep
        // the copied values.
        if (!KillCount.TryGetInstance(out var KillCountInstance))
            ExceptionLedger.Ledger(new System.Exception("Unable To Retrieve Kill Count Instance"));
        else
        {
            var total = (int)(KillCountInstance.Records["ALL"]?.Values.Sum() ?? 0);
            var gameModeGuids = SessionManager.Instance.Sector.GetAssignedQuest().GameModes;
            // A boss fight is a quest whose game mode list contains the BadlandsQuestMode guid as
            // a string.
            bool isBossFight = gameModeGuids.ToList().Contains(new GUIDUnion(GuidLookup.GetGuidUnion(nameof(BadlandsQuestMode))).ToString());
                               

            // The boss count combines the MAIN_BOSS and BOSS records, so 1 and 2 give 3.
            var bosses = (int)(KillCountInstance.Records["MAIN_BOSS"]?.Values.Sum() ?? 0) + (int)(KillCountInstance.Records["BOSS"]?.Values.Sum() ?? 0);
            if (isBossFight) bosses += total; // Just gets the whole thing in for boss fights
            var swarmers =
                (int)(KillCountInstance.Records["SWARMER_MINION"]?.Values.Sum() ?? 0)
                + (int)(KillCountInstance.Records["SWARMER_MAIN"]?.Values.Sum() ?? 0);
            var specialists =
                (int)(KillCountInstance.Records["SPECIALIST_MINION"]?.Values.Sum() ?? 0)
                + (int)(KillCountInstance.Records["SPECIALIST_MAIN"]?.Values.Sum() ?? 0);
          
            // In boss-fight mode this shows the total of all kills.
            _bosses.text = $"{(isBossFight ? total : bosses)!}";
            // In a boss fight, the other three counters show 0.
            _swarmers.text = $"{(isBossFight ? 0 : swarmers)!}";
            _specialists.text = $"{(isBossFight ? 0 : specialists)!}";
            _enemiesKilled.text = $"{(isBossFight ? 0 : total)!}";

        }
        // When no damage was taken, both labels show 0 even if damage was dealt. Otherwise, any
        // value below 1 shows as 0.
        if (ClientDataAnalytics.PlayerDamageAnalytics.DamageTaken == 0)
        {
            _damageInflicted.text = $"0";
            _damageTaken.text = $"0";
        }
        else
        {
            _damageInflicted.text =
                $"{(ClientDataAnalytics.PlayerDamageAnalytics.DamageDone < 1 ? 0 : ClientDataAnalytics.PlayerDamageAnalytics.DamageDone)}";
            _damageTaken.text =
                $"{(ClientDataAnalytics.PlayerDamageAnalytics.DamageTaken < 1 ? 0 : ClientDataAnalytics.PlayerDamageAnalytics.DamageTaken)}";
        }
    }

    public void IncrementCompletedObjectives()
    {
        // AddCompletedObjective calls this once per objective in survivor mode, so the count rises
        // above the value Init set.
        _completedObjectivesCount++;
        _completedObjectives.text = $"{_completedObjectivesCount!}";
    }
}
