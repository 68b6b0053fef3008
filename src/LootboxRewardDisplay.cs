using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Client.Player.Interactions;
using SYSALIN.Rewards;
using UI;
using UI.Core;
using UI.Rewards;
using UI.Vector;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UIElements;

public partial class LootboxRewardDisplay : MonoBehaviour
{
    public InteractionInfo SkipInteractionInfo;

    public UIDocument Doc;
    public RewardVE rewardVE;
    public Button claimButton;
    public NavigatorVE lootboxNav;

    public RewardItemLootBoxAnimator animator;

    public VisualElement root;
    public VisualElement rewardPanel;
    public VisualElement duplicateBanner;
    public RewardExpBar xpBar;
    public VisualElement xpPanel;
    public XPSource duplicateXp;
    public Button acceptButton;
    public Label expLabel;
    public Label categoryLabel;
    public bool duplicate = false;

    public ILocalizationProvider localization;

    public List<XpSliderData> xpSliderData;

    public int tokenReimbursementOverrideExp = 0;

    public Label expSourceNameLabel;

    [Tooltip("Remember to adjust the hold time in CharacterInput.inputactions if changing this.")]
    public int SkipTimeInMilliSecs = 2000;
    public bool skippableAnimationActive = false;
    public bool didSkip = false;
    public VisualElement skipContainer;
    public CircleVE skipFill;
    public IVisualElementScheduledItem skipSchedule;
    public NextToSkip nextToSkip = NextToSkip.Lootbox;

    public InputActionReference HoldToSkipAction => PlayerGameManager.playerDataMenuController.HoldToSkip;

    public void Awake()
    {
        localization = UserDataMenuController.GetCurrentPlayerLocalizationProvider();
        root = Doc.rootVisualElement;
        rewardPanel = root.Q("RewardPanel");
        rewardVE = root.Q<RewardVE>("Reward");
        claimButton = root.Q<Button>("ClaimButton");
        categoryLabel = root.Q<Label>("CategoryLabel");
        duplicateBanner = root.Q("DuplicateBanner");
        xpPanel = root.Q("XpPanel");
        expLabel = root.Q<Label>("ExpLabel");
        expSourceNameLabel = root.Q<Label>("ExpSourceName");
        claimButton.clicked += ClaimClicked;
    }

    public IEnumerator Start()
    {
        while(GameSettings.LoggedInPlayer==null)
            yield return null;
        GameSettings.LoggedInPlayer.Interaction.Begin(SkipInteractionInfo);

        animator.finishCallback += OnAnimationFinished;
        SoundSystem.Instance.PlayEvent(UISounds.OnOpenMenu);
    }


    public void OnDestroy()
    {
        SoundSystem.Instance.PlayEvent(UISounds.OnCloseTab);
        GameSettings.LoggedInPlayer.Interaction.End(SkipInteractionInfo);
        if (xpBar)
            xpBar.XpAddingFinished -= OnXPAddingFinished;
        animator.finishCallback -= OnAnimationFinished;
        
        HoldToSkipAction.action.performed -= OnSkipInputPressed;
        HoldToSkipAction.action.canceled -= OnSkipInputReleased;
    }

    public void OnXPAddingFinished()
    {
        expSourceNameLabel.Clear();
        root.schedule.Execute(() => UIStackController.Instance.GoBack()).ExecuteLater(3000);
    }

    public void ClaimClicked()
    {
        if (skippableAnimationActive)
        {
            DoSkip();
        }
        else
        {
            Hide();
            SoundSystem.Instance.PlayEvent(UISounds.OnTabClosed);
        }
    }

    /// <summary>
    /// Closes the screen once its reward is claimed: whoever opened the box is told, and the screen
    /// goes, so the next box opens on a new one.
    /// </summary>
    public void Hide()
    {
        var closed = Closed;
        Closed = null;
        closed?.Invoke();
        Destroy(gameObject);
    }


    public void ShowLootBox(RewardPool rewardPool, RewardModel reward, bool isDuplicate, int overrideDuplicateExp = 0)
    {
        var animationId = (rewardPool==RewardPool.Season ? 0 : 1)+(isDuplicate ? 0 : 2);
        tokenReimbursementOverrideExp = overrideDuplicateExp;

        duplicate = isDuplicate;

        animator.finishCallback += ()=> ShowReward(reward);
        animator.PlayAnimation(animationId);

        skippableAnimationActive = true;
        if (didSkip)
        {
            DoSkip();
        }
        else
        {
            HoldToSkipAction.action.performed += OnSkipInputPressed;
            HoldToSkipAction.action.canceled += OnSkipInputReleased;
        }
    }

    public void ShowXp(XPSource xpSource)
    {
        expSourceNameLabel.schedule.Execute(() => expSourceNameLabel.Clear()).ExecuteLater(500);

        xpBar.Init(claimButton);
        claimButton.pickingMode = PickingMode.Ignore;

        xpBar.AddXP(
            XPSliderFactory.GetSequence(
                RankManager.CurrentContext.RankNumber,
                RankManager.CurrentContext.FavorRankNumber,
                RankManager.Xp.GetInt(RankSystemXp.Context.Rank),
                new List<XPSource>() {xpSource}),
            true);

        xpBar.XpAddingFinished += OnXPAddingFinished;

        lootboxNav.visible = false;
        xpPanel.visible = true;

        root.AddToClassList("logo-wrapper");
    }

    public void OnSkipInputPressed(InputAction.CallbackContext callbackContext)
    {
        skipSchedule = root.schedule.Execute(DoSkip).StartingIn(SkipTimeInMilliSecs);
        skipSchedule.Every(80).Until(() => animator.Progress == 1);
    }

    public void OnSkipInputReleased(InputAction.CallbackContext callbackContext)
    {
        skipSchedule?.Pause();
    }

    public void EndSkipSchedule()
    {
        skipSchedule?.Pause();
    }

    public void UpdateSkipRadialFill(TimerState t)
    {
        skipFill.Ratio = Mathf.Clamp01(skipFill.Ratio - t.deltaTime / (float)SkipTimeInMilliSecs);
    }

    public void DoSkip()
    {
        didSkip = true;
        EndSkipSchedule();
        if(!skippableAnimationActive) return;
        animator.Skip();
        skippableAnimationActive = false;
    }

    public void ShowReward(RewardModel reward)
    {
        ShowReward(reward, false);
    }

    public void ShowReward(RewardModel reward, bool isDuplicate)
    {
        rewardVE.RewardModel = reward;
        rewardVE.IsDuplicate = isDuplicate;
        reward.IsDuplicate = isDuplicate;
        rewardVE.clickable.manipulator.activators.Clear();
        if (isDuplicate)
            rewardVE.ModelChanged += () => categoryLabel.text = localization.GetLocalised($"duplicate_{rewardVE.RewardModel.Type.ToString().ToLower()}");
        else
        {
            rewardVE.clickable.manipulator.activators.Add(new ManipulatorActivationFilter() { button = MouseButton.LeftMouse });

            rewardVE.ModelChanged += () => categoryLabel.text = localization.GetLocalised(rewardVE.RewardModel.Type.ToString().ToLower());
        }

        skippableAnimationActive = false;

        EndSkipSchedule();

        if (reward.State == RewardState.Unlockable)
        {
            root.schedule.Execute(() =>
            {
                rewardVE.RewardModel.Unlock();

                if (reward.Type == RewardType.Unlock)
                {
                    var unlock = reward.Costs.OnUnlockReward.Value as UnlockData;

                    if (unlock.UnlockType == UnlockType.Item)
                    {
                        switch (unlock.ItemUnlockType)
                        {
                            case ItemUnlockType.Captain:
                                UserData.UnlockCaptain(unlock.ItemDefinition);
                                break;
                            case ItemUnlockType.Costume:
                                if (!duplicate)
                                    break;
                                UserData.instance.SetCurrency(new StoreCurrency() { CurrencyReference = CurrencyData.Prefix + (int)reward.Costs.DuplicateReward.Property, Amount = reward.Costs.DuplicateReward.Value.Amount }, ValueOperation.Add);
                                break;
                        }
                    }
                    UserData.instance.DirtyInventoryCache();
                }

                if (!duplicate)
                {
                    CalculateXpBar(reward);
                }
                else
                {
                    var value = tokenReimbursementOverrideExp == 0 ? reward.Costs.DuplicateReward.Value.Amount : tokenReimbursementOverrideExp;
                    duplicateXp = new XPSource() { XP = value, Source = "duplicate_token" };
                    root.schedule.Execute(() => ShowXp(duplicateXp)).ExecuteLater(600);
                    SoundSystem.Instance.PlayEvent(UISounds.LvlUnlocked, .6f);

                    // Show xp source after animation 
                }
            });
        }
    }

    public void CalculateXpBar(RewardModel reward)
    {
        duplicateBanner.visible = false;
        expLabel.text = reward.Costs.UnlockCost.Value.Amount.ToString();
        rewardVE.style.opacity = 1;

        var xp = RankManager.Xp.GetInt(RankSystemXp.Context.Rank);
        xpBar.Init(claimButton);

        xpBar.AddXP(XPSliderFactory.GetSequence(RankManager.CurrentContext.RankNumber, RankManager.CurrentContext.FavorRankNumber, xp, new List<XPSource>() { new XPSource() { XP = reward.Costs.UnlockCost.Value.Amount, Source = "unlocks_unlocked" } }), true);
#if UNITY_EDITOR
        if (RankManager.forceRankUpNext)
        {
            root.schedule.Execute(() =>
            {
                RankManager.CurrentContext = RankManager.CurrentContext.GetAssignedRankModel(0);
                xp += reward.Costs.UnlockCost.Value.Amount;

                xpBar.AddXP(XPSliderFactory.GetSequence(RankManager.CurrentContext.GetAssignedRankModel(-1).RankNumber, RankManager.CurrentContext.GetAssignedRankModel(-1).FavorRankNumber, xp, new List<XPSource>()), false);
                xpBar.ShowSequence();
            }).ExecuteLater(1500);
        }
#endif

        xpBar.XpAddingFinished += OnXPAddingFinished;
    }

    public enum NextToSkip
    {
        Lootbox,
        Xp
    }
}
