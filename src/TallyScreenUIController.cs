/*
 * Runs the end-of-mission tally screen. Show finds the UI elements, seeds the XP bar from saved
 * progression and starts TallyScreenSequence. The sequence shows the intro and XP panels, then
 * ObjectiveSequence steps through the objectives one at a time; each ShowObjective adds a
 * completed card and feeds that objective's rewards onto the reward belt at timed intervals. The
 * rewards collected in _givenObjectiveRewards set how long the sequence waits before it reveals
 * the session stats panel and wires the player panel's block events. Separately, Update runs a
 * room-wide leave countdown kept in Photon room properties.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using FMODUnity;
using PlayFab;
using PlayFab.ClientModels;
using SYSALIN.Client.UserData;
using Gameplay.Quests;
using Photon.Pun;
using Photon.Realtime;
using Client;
using Client.Player.Interactions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Rewards;
using SYSALIN.Space;
using Opsive.Shared.Utility;
using ExitGames.Client.Photon;
using TMPro;
using UI.AstralMap;

using UI.Core;
using UI.Rewards;

using UnityEngine;
using UnityEngine.Serialization;

using UnityEngine.UIElements;
using Random = UnityEngine.Random;

public partial class TallyScreenUIController : MonoBehaviour
{
    public const string REWARD_POPUP_ANIMATION = "reward-popup";
    public const string REWARD_DISAPPEAR_ANIMATION = "reward-disappear";
    public const string FAIL_DISAPPEAR_ANIMATION = "failed-disappear-animation";
    public const string FAILED_OBJECTIVE = "failed-objective";

    public const string REWARD_SIZE_STARTING =  "reward-size__starting";
    public const string REWARD_SIZE_FINAL = "reward-size__final";
    public const string REWARD_SIZE_ANIM = "reward-size-animation";
    public const string REWARD_FAILED = "metem-reward-failed";
    public const string EXP_ADD_ANIM = "exp-add-anim";

    public float RewardStartDelay = 2f; // Delay before first reward appears
    public float XPStartDelay = 2f; // Delay before XP appears
    public float RewardTransitionTime = 0.5f; // How long is the transition on a reward to get it to a subsequent state
    public float ObjectiveAppearingInterval = 1.125f; // Delay between objectives
    public float RewardInterval = 1f; // 1 extra second between each reward
    public float RewardDisappearTime = 0.27f; // Time it takes to disappear the reward

    public VisualTreeAsset ObjectivePrefab;

    public VisualTreeAsset QuestProgressionItemPrefab;

    [SerializeField]
    public TallyAudio tallyAudio;

    // Core UI references
    public UIDocument Doc;
    public VisualElement objectiveContainer;
    public VisualElement introPanel;
    public VisualElement objectivePanel;
    public VisualElement xpPanel;
    public VisualElement sessionStatPanels;
    public VisualElement rewardBelt;
    public VisualElement rewardContainer;
    public Button returnButton;
    public GridScrollView completedObjectivesScrollView;
    public RewardExpBar xpBar;

    // XP tracking
    public int totalExp = 0;
    public int lastCount = 0;

    // UI Elements for XP
    public Label xpCounter;
    public Label xpAddition;
    public Label countdownLabel;
    /// <summary>
    /// Seconds built up toward the next one-second step of the room countdown. It only advances on
    /// the authoritative master client.
    /// </summary>
    private float _countdownTimer;

    // XP source data
    public List<XPSource> xpSources;

    // Objective data
    public List<TallyScreenCardData> objectives;
    public List<QuestProgressionItem> completedObjectiveItems;

    // Reward tracking
    public List<RewardModel> _givenObjectiveRewards = new();
    public Dictionary<GUIDUnion, RewardVE> _shownRewardVEs = new();

    public Results results;
    public TallyStats stats;
    public NavigatorVE tallyNav;

    /// <summary>
    /// Start waits one frame before calling Show, which uses whatever objectives, results and
    /// xpSources the fields hold at that point.
    /// </summary>
    public IEnumerator Start()
    {
        Doc = GetComponent<UIDocument>();
        yield return 0;
        Show(objectives, results, xpSources);
    }

    public void Update()
    {
        UpdateCountdown();
    }

    public void Show(
        List<TallyScreenCardData> objectives,
        Results results,
        List<XPSource> xpSources
    )
    {
        var root = Doc.rootVisualElement;

        // Core UI setup
        if (root.Q("return-button") is Button returnButton)
        {
            this.returnButton = returnButton;
            returnButton.clicked += OnFinishClicked;
        }
        objectiveContainer = root.Q("objective-list");
        tallyNav = root.Q<NavigatorVE>("tally-nav");
        introPanel = root.Q<VisualElement>("intro-panel");
        objectivePanel = root.Q<VisualElement>("objective-panel");
        xpPanel = root.Q<VisualElement>("xp-panel");
        sessionStatPanels = root.Q<VisualElement>("TallyStats");
        rewardBelt = root.Q<VisualElement>("reward-belt-border");
        // Each time the belt attaches to a panel, its RewardBeltVE items are emptied, so the belt
        // holds only the rewards this screen adds.
        rewardBelt.RegisterCallback<AttachToPanelEvent>(
            x => rewardBelt.Q<RewardBeltVE>().items.Clear()
        );
        stats = new TallyStats();
        // TallyStats finds its own labels through CG_Root.UIRoot and takes the session results
        // from SessionInfo, not from the results argument.
        stats.Init(SessionInfo.Instance.results);
        rewardContainer = sessionStatPanels.Q("reward-container");
        CG_Root.SetVisible(sessionStatPanels, false);
        completedObjectivesScrollView = objectivePanel.Q<GridScrollView>(
            "objective-scroll-view"
        );
        
        // Setup completed objectives scroll view
        if (completedObjectivesScrollView != null)
        {
            // Clicking a completed objective opens an information popup with that objective's
            // title and description. A click that leaves no QuestProgressionItem selected does
            // nothing.
            completedObjectivesScrollView.itemClicked += (idx, VE) =>
            {
                var selected = completedObjectivesScrollView.SelectedItem as QuestProgressionItem;
                if (selected == null)
                    return;

                Client.UI.MenuNavigation.Instance.CreatePopup<InformationPopup>(
                    popup =>
                    {
                        popup.Show(
                            selected.Objective.GetTitle(),
                            selected.Objective.GetDescription()
                        );
                    }
                );
            };
            completedObjectivesScrollView.UseRepeatButtons();
        }
        CG_Root.SetVisible(introPanel, false);
        CG_Root.SetVisible(objectivePanel, false);

        // XP system setup
        xpBar = xpPanel.Q<RewardExpBar>("xp-bar-total");
        xpBar.MarqueeDuration =2f;
        // XP counter and addition labels
        xpCounter = xpPanel.Q<Label>("xp-counter");
        xpAddition = xpPanel.Q<Label>("xp-addition");
        
        // Countdown label
        countdownLabel = sessionStatPanels.Q<Label>("countdown-label");
        CG_Root.SetVisible(xpPanel, false);

        // Progression comes from the client game manager when one exists, and otherwise from the
        // ProgressionModel singleton in Container.
        if (Client.ClientGameManager.InstanceExists)
        {
            totalExp = Client.ClientGameManager.Instance.PlayerData.Progression.ProgressionExp;
            // The float casts avoid integer division, so 250 exp into a 1000 exp level gives a bar
            // fill of 0.25 rather than 0.
            xpBar.BarFill = (float)Client.ClientGameManager.Instance.PlayerData.Progression.CurrentLevelExp / (float)Client.ClientGameManager.Instance.PlayerData.Progression.ExpTillNextLevel;
        }
        else
        {
            totalExp = Container.GetSingleton<ProgressionModel>().Progression.ProgressionExp;
            xpBar.BarFill = (float)Container.GetSingleton<ProgressionModel>().Progression.CurrentLevelExp / (float)Container.GetSingleton<ProgressionModel>().Progression.ExpTillNextLevel;
        }


        // These fields are set before StartCoroutine because the coroutine runs DisplayIntro
        // straight away, before its first yield, and DisplayIntro reads results; ObjectiveSequence
        // then reads objectives.
        this.objectives = objectives;
        this.results = results;
        this.xpSources = xpSources;
        StartCoroutine(TallyScreenSequence());
    }

    public IEnumerator TallyScreenSequence()
    {
        DisplayIntro();
        DisplayXP();
        // ObjectiveSequence finishes only after every objective and its rewards have been shown,
        // so by the next line _givenObjectiveRewards holds the rewards of all objectives.
        yield return ObjectiveSequence();

        // Wait for objective item rewards to appear. 
        var waitTime = _givenObjectiveRewards.Count * RewardInterval + RewardStartDelay;
        if (waitTime > 0)
        {
            yield return new WaitForSeconds(waitTime);   
        }

        // The stats panel starts with the starting reward size class and without the final one.
        sessionStatPanels.AddToClassList(REWARD_SIZE_STARTING);
        sessionStatPanels.RemoveFromClassList(REWARD_SIZE_FINAL);
        CG_Root.SetVisible(sessionStatPanels, true);
        Doc.rootVisualElement.Q<VisualElement>("Mutators")
            .EnableInClassList(TallyStats.SHOW_MUTATORS_STYLE, SessionInfo.ActiveMutators.Any());

            // A TallyScreenPlayerUI must exist among this object's children. Its TallyMenu is
            // taken from the navigator's Player-panel, so blocking changes reach SetBlockState.
            var playerUI = GetComponentInChildren<TallyScreenPlayerUI>();
        playerUI.TallyMenu = tallyNav.Q("Player-panel").Q<TallyMenu>();
        playerUI.TallyMenu.OnBlockingChanged += playerUI.SetBlockState;

        // The first tab opens now. DefaultTab is set afterward: 1 on a win and 0 on a loss.
        tallyNav.ClickTab(0);
        if (results.Win)
        {
            tallyNav.DefaultTab = 1;
        }
        else
        {
            tallyNav.DefaultTab = 0;   
            // On a loss, the alloy label swaps its success font class for the turquoise and
            // default ones.
            sessionStatPanels.Q("alloyLabel").RemoveFromClassList("font-tally-success");
            sessionStatPanels.Q("alloyLabel").AddToClassList("font-tally-turquoise");
            sessionStatPanels.Q("alloyLabel").AddToClassList("font-tally-default");
        }

        CG_Root.SetVisible(sessionStatPanels, true);
    }

    public void DisplayIntro()
    {
        // In survivor mode the intro panel stays hidden.
        if (IsSurvivorMode) return;
        var missionTitle = introPanel.Q<Label>("mission-title");
        var subtitle = introPanel.Q<Label>("subtitle");
        var factionIcon = introPanel.Q("faction-icon");

        if (results.Win)
        {
            missionTitle.text = "MISSION COMPLETE";
            missionTitle.AddToClassList(FAILED_OBJECTIVE);
            subtitle.text = "Good Work!";
            factionIcon.AddToClassList("success");
            factionIcon.AddToClassList("font-tally-complete");
        }
        else
        {
            missionTitle.text = "MISSION FAILED";
            subtitle.text = "Work Harder!";
            missionTitle.AddToClassList("font-tally-default");
            missionTitle.AddToClassList("text-color-red");
            subtitle.AddToClassList("font-tally-default");
            subtitle.AddToClassList("text-color-red");
            factionIcon.AddToClassList("failed");
            factionIcon.AddToClassList("font-tally-failed");
        }

        // Both labels get the instant animation duration and are told to ignore animation end,
        // whichever result was shown.
        missionTitle.AddToClassList("anim-duration__instant");
        missionTitle.AddToClassList("ignore-animation-end");
        subtitle.AddToClassList("anim-duration__instant");
        subtitle.AddToClassList("ignore-animation-end");

        CG_Root.SetVisible(introPanel, true);
    }

    public void DisplayXP()
    {
        CG_Root.SetVisible(xpPanel, true);
        // The counter shows totalExp scaled by the bar's AnimationT, truncated and formatted with
        // group separators. For example, 12345 at 0.5 gives 6172, shown as 6,172 under en-US
        // formatting.
        xpCounter.text = ((int)(totalExp * xpBar.AnimationT)).ToString("N0");
    }

    // Show all objectives one-by-one
    public IEnumerator ObjectiveSequence()
    {
        var allRewards = new Dictionary<VisualElement, RewardModel>();

        // With an empty dictionary, MoveRewards skips both its start delay and its loop, so this
        // returns without waiting.
        yield return StartCoroutine(
            MoveRewards(allRewards)
        ); // should do nothing if there are no rewards
        CG_Root.SetVisible(objectivePanel, true);

        // Objectives run strictly in list order, each followed by ObjectiveAppearingInterval. Four
        // objectives spend at least 4 × 1.125 = 4.5 seconds in these pauses alone.
        for (int i = 0; i < objectives.Count; i++)
        {
            yield return StartCoroutine(ShowObjective(objectives[i]));
            yield return
                new WaitForSeconds(ObjectiveAppearingInterval);
        }
    }

    // Display a single objective then pause for duration
    public IEnumerator ShowObjective(TallyScreenCardData cardData)
    {
        // Ready the reward to be added later
        var rewardContainer = new VisualElement();
        var rewardPanel = new VisualElement();
        rewardPanel.AddToClassList("tally-reward-container");

        // Each reward is keyed by its own new slot, so the same RewardModel listed twice still
        // gives two entries.
        var rewards = new Dictionary<VisualElement, RewardModel>();
        foreach (var reward in cardData.rewards)
        {
            var rewardSlot = new VisualElement();
            rewardContainer.Add(rewardSlot);
            rewards.Add(rewardSlot, reward);
        }

        foreach (var reward in cardData.rewards)
        {
            // Rewards are recorded here so TallyScreenSequence can size its wait from every reward
            // shown.
            _givenObjectiveRewards.Add(reward);
        }
        
        // The card's delayed insertion, started inside AddCompletedObjective, runs alongside the
        // reward timing below.
        AddCompletedObjective(cardData);
        // With the default delays, two rewards take 2 + 2 × 1 = 4 seconds here. An objective
        // without rewards returns at once.
        yield return StartCoroutine(MoveRewards(rewards));
    }

    public bool IsSurvivorMode => this.tallyAudio.IsSurvivorMode;
    
    public void AddCompletedObjective(TallyScreenCardData cardData)
    {
        // In survivor mode an objective only raises the stats count; no card or sound is produced.
        if (IsSurvivorMode)
        {
            stats.IncrementCompletedObjectives();
            return;
        }

        // The sound is given the number of cards already in the list, before this one is added.
        this.tallyAudio.CompletedObjective(this.completedObjectiveItems.Count);

        // Duplicates are matched by guid, but cards join the list only after WaitThenFocus's
        // delay, so this check sees only cards whose delay has already passed.
        if (this.completedObjectiveItems.Any(x => x.Objective.guid == cardData.guid))
            return;


        var missionItem = new QuestProgressionItem(QuestProgressionItemPrefab);
        missionItem.Q<VisualElement>("icon").AddToClassList(cardData.iconName);
        missionItem.Q<VisualElement>("icon").AddToClassList("icon-size-category__78");

        missionItem.Q<VisualElement>("alien-logo").AddToClassList("team22-logo");
        missionItem.Q<VisualElement>("alien-logo").AddToClassList("icon-size-category__24");

        missionItem.Q<Label>("name").text = cardData.title;
        missionItem.Q<Label>("source").text = cardData.GetSourceName();
        // Defeated, group-defeated and alien cards lose both blanked and dim. Plain objectives
        // lose only blanked and get the objective icon font. Every other state keeps both classes.
        if (cardData.status is ObjectiveState.Defeated or ObjectiveState.GroupDefeated)
        {
            missionItem.RemoveFromClassList("blanked");
            missionItem.RemoveFromClassList("dim");
        }
        else if (cardData.status == ObjectiveState.Objective)
        {
            missionItem.RemoveFromClassList("blanked");
            missionItem.Q<VisualElement>("icon").AddToClassList("font-tally-objective");
        }
        else if (cardData.status == ObjectiveState.Alien)
        {
            missionItem.RemoveFromClassList("blanked");
            missionItem.RemoveFromClassList("dim");
        }

        StartCoroutine(WaitThenFocus(2.0f));
        return;

        IEnumerator WaitThenFocus(float delay)
        {
            yield return new WaitForSeconds(delay);
            // The list and the scroll view are updated together after the delay, and focus is
            // requested with the new count, which is 1 for the first card.
            completedObjectiveItems.Add(missionItem);
            completedObjectivesScrollView.AddItem(missionItem._root);
            completedObjectivesScrollView.FocusItem(completedObjectiveItems.Count);
        }
    }

    #region Rewards

    public UI.Rewards.RewardVE ShowReward(RewardModel reward, ObjectiveState completed)
    {
        var rewardVe = RewardVE.Create(reward);
        // Only the Complete state gets the popup animation; every other state gets the failed
        // reward class.
        rewardVe.SetAllRootClasses(
            "objective-reward-item",
            completed == ObjectiveState.Complete ? REWARD_POPUP_ANIMATION : REWARD_FAILED
        );
        return rewardVe;
    }
    
    public IEnumerator MoveRewards(Dictionary<VisualElement, RewardModel> rewards)
    {
        if (rewards.Count > 0)
        {
            yield
                return
                    new WaitForSeconds(
                        RewardStartDelay
                    ); // without this, rewards will start disappearing before they are visible
        }

        // Each reward is shown, added to the belt and followed by a RewardInterval pause, in the
        // dictionary's enumeration order.
        foreach (var rewardRoot in rewards)
        {
            var reward = rewardRoot.Value;
            var ve = ShowReward(reward, ObjectiveState.Complete);
            AddRewardToBelt(reward);
            yield return
                new WaitForSeconds(RewardInterval); // pause between each reward getting added to screen
        }
    }

    public void AddRewardToBelt(RewardModel r)
    {
        // The belt element is looked up on every call rather than cached.
        rewardBelt.Q<RewardBeltVE>().AddItem(r);
    }
    
    #endregion
    
    public void OnFinishClicked()
    {
        // The finish request always goes to tally audio. The run XP is added only when both the
        // session manager and its XP controller exist.
        tallyAudio.RequestedFinishCurrentActivity();
        if (TribeSessionManager.Instance != null)
        {
            if (TribeSessionManager.Instance.XPController != null)
            {
                // RunExpTotal is the XP total that TallyStarter summed from the tally cards.
                TribeSessionManager.Instance.XPController.AddCustomXP(
                    TribeSessionManager.Instance.RunExpTotal
                );
            }
        }
    }

    /// <summary>
    /// The master client that holds network authority lowers "countdown" by one every second, and
    /// sets "gameEnded" once it reaches zero.
    /// </summary>
    public void UpdateCountdown()
    {
        // Only the master client that is also the network authority for this object changes the
        // countdown; other clients just display it.
        if (PhotonNetwork.IsMasterClient)
        {
            if (MasterManager.IsNetworkAuthority(gameObject))
            {
                int countdown = 0;
                // Reading the property with an int cast requires the room to hold an int
                // "countdown" value.
                if ((int)PhotonNetwork.CurrentRoom.CustomProperties["countdown"] > 0)
                {
                    _countdownTimer += Time.deltaTime;
                    if (_countdownTimer >= 1f)
                    {
                        // Subtracting one second instead of resetting to zero carries any
                        // overshoot forward. A frame that ends at 1.03 seconds leaves 0.03 toward
                        // the next tick.
                        _countdownTimer -= 1f;
                        countdown = (int)PhotonNetwork.CurrentRoom.CustomProperties["countdown"] - 1;
                        ExitGames.Client.Photon.Hashtable hash =
                            new ExitGames.Client.Photon.Hashtable();
                        hash.Add("countdown", countdown);
                        PhotonNetwork.CurrentRoom.SetCustomProperties(hash);
                    }
                }
                else
                {
                    // Once the countdown is zero or below, gameEnded is set to true on every frame
                    // that reaches this branch.
                    ExitGames.Client.Photon.Hashtable hash =
                        new ExitGames.Client.Photon.Hashtable();
                    hash.Add("gameEnded", true);
                    PhotonNetwork.CurrentRoom.SetCustomProperties(hash);
                }
            }
        }

        // The label shows the room's countdown value and is rewritten on every client each frame.
        if (countdownLabel != null)
            countdownLabel.text =
                "Leaving Mission in " + (((int)PhotonNetwork.CurrentRoom.CustomProperties["countdown"] + 1) > (int)PhotonNetwork.CurrentRoom.CustomProperties["countdown"]
                    ? PhotonNetwork.CurrentRoom.CustomProperties["countdown"]
                    : 0);
    }
}

[System.Serializable]
public class Results
{
    public QuestResult Result;
    public int Rank;
    public int FavorRank;
    public int XP;

    /// <summary>
    /// Only HubWin and StationWin count as a win here. Any other result, SurvivorWin included,
    /// makes Win false.
    /// </summary>
    public bool Win => Result == QuestResult.HubWin || Result == QuestResult.StationWin;
}
