/*
 * Shows granted rewards as floating HUD cards. Rewards arrive from the grant event, from
 * playthrough unlocks and from completed metaquests. A metaquest's main reward waits in a list
 * until the ship's jump state reaches DestinationIdentified, while its cargo reward is shown at
 * once. DisplayRewards grants credits directly and sends every other reward through DisplayReward.
 * That method builds a container, drifts it upward for UI_SHOW_DURATION seconds, fades its glow
 * and removes it on completion. _displayedRewards ties each shown reward to its container until it
 * is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Client.Player.Interactions;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Network;
using SYSALIN.Rewards;
using SYSALIN.Space;
using UI.Rewards;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;
using DG.Tweening;
using UnityEngine.Localization;
using UnityEngine.Localization.Components;
using UnityEngine.Localization.Settings;
using Ease = DG.Tweening.Ease;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Repair;
using Gameplay.Ship.VoidJump;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using SYSALIN.Utils;

namespace UI.MainHUD
{
    public class RuntimeRewardsDisplay : HUDElement
    {
        /// <summary>
        /// These listeners are unsubscribed in OnDestroy.
        /// </summary>
        public AutoUnsubscribeCollection _listeners = new();
        /// <summary>
        /// Seconds. This value sets both the drift tween's length and the glow hold.
        /// </summary>
        public const float UI_SHOW_DURATION = 6;
        public const string REWARD_CONTAINER_SHOWING = "reward-container-showing";
        public ContextInfo ObjectiveCompletedInfo;
        public ContextInfo MetaQuestCompletedInfo;
        public UnityEvent DisplayRewardEvent;

        /// <summary>
        /// Its OnUniverseLoadComplete is subscribed in Start. Its _display decides whether the
        /// deferred rewards may be flushed.
        /// </summary>
        public WarningDisplay _warningDisplay = new();
        /// <summary>
        /// Both deferred lists are flushed and cleared when the jump state reaches
        /// DestinationIdentified.
        /// </summary>
        public List<RewardModel> _rewardsToDisplayNextJump = new List<RewardModel>();
        public List<RewardModel> _metaQuestrewardsToDisplayNextJump = new List<RewardModel>();
        /// <summary>
        /// This is keyed by reward instance. While an entry exists, the same reward is not shown
        /// again.
        /// </summary>
        public Dictionary<RewardModel, VisualElement> _displayedRewards = new Dictionary<RewardModel, VisualElement>();
        public Queue<RewardModel> _rewardQueue = new Queue<RewardModel>();
        public int _uniqueID = 0;
        
        public void Start()
        {
            GameSession.OnUniverseLoadComplete.AddListener(UIManager.Instance.ClearRewards);
            GameSession.OnUniverseLoadComplete.AddListener(_warningDisplay.OnUniverseLoadComplete);
            
            GameSession.OnPlaythroughRewardUnlockAttempt.AddListener(OnPlaythroughRewardUnlockAttempt);
            RewardModelBase.OnRewardGrant.AddListener(DisplayRewards);

            // This is a static event, so the handler is removed in OnDestroy to stop it outliving
            // this component.
            MetaquestHandler.MetaquestCompleted_TookOver += OnMetaQuestCompleted;
            
            _listeners.Subscribe(PlayerControlledShip.OnPreviousStateRelevantJumpStateChanged, OnVoidJumpStateChanged);
        }

        public void OnDestroy()
        {
            RewardModelBase.OnRewardGrant.RemoveListener(DisplayRewards);
            MetaquestHandler.MetaquestCompleted_TookOver -= OnMetaQuestCompleted;
            GameSession.OnUniverseLoadComplete.RemoveListener(_warningDisplay.OnUniverseLoadComplete);
            GameSession.OnPlaythroughRewardUnlockAttempt.RemoveListener(OnPlaythroughRewardUnlockAttempt);
            _listeners.UnsubscribeAll();
        }

        public void OnPlaythroughRewardUnlockAttempt(bool showImmediately, GUIDUnion entryGuid, int quantity)
        {
            // Each guard logs and returns, so a missing player, entry or reward shows nothing.
            var localPlayer = SYSALIN.Game.Player.NetworkedPlayer.LocalPlayerInstance;
            if (!localPlayer)
            {
                Debug.Log($"> No local player for playthrough reward display!");
                return;
            }
            var plUnlockables = localPlayer.UnlockableRegistry;
            if (!plUnlockables.TryGetEntry(entryGuid, out var unlockableEntry))
            {
                Debug.Log($"> No unlockable entry found for playthrough reward display!");
                return;
            }
            var reward = (RewardModel)unlockableEntry.Model;
            if (reward.IsNull())
            {
                Debug.Log($"> no reward found for playthrough reward display!");
                return;
            }

            // A cosmetic reward is equipped only when it is meant to show immediately.
            if (reward is RewardType_Cosmetic && showImmediately)
            {
                ((RewardType_Cosmetic)reward).EquipMaterial();
            }

            DisplayRewards(new List<RewardModel>() { reward }, new ContextInfo());
        }

        public void OnMetaQuestCompleted(Metaquest metaquest)
        {
            // The main reward is deferred until the next jump. The cargo reward below is displayed
            // straight away with the metaquest context.
            if (metaquest.reward.IsNotNull())
            {
                _metaQuestrewardsToDisplayNextJump.Add(metaquest.reward);
            }

            if (metaquest.cargoReward.IsNotNull())
            {
                DisplayRewards(new List<RewardModel> { metaquest.cargoReward }, MetaQuestCompletedInfo);
            }
        }

        public void OnVoidJumpStateChanged(PlayerControlledShip playerControlledShip, VoidJumpState activeState, VoidJumpState prevState)
        {
            // If the warning display is active when this state arrives, both lists are kept for a
            // later DestinationIdentified.
            if (activeState == VoidJumpState.DestinationIdentified)
            {
                if (_warningDisplay._display is null || !_warningDisplay._display.isActiveAndEnabled)
                {
                    // Regular rewards go first and metaquest rewards second. Each list is cleared
                    // only after DisplayRewards has finished iterating over it.
                    DisplayRewards(_rewardsToDisplayNextJump, new ContextInfo());
                    _rewardsToDisplayNextJump.Clear();
                    DisplayRewards(_metaQuestrewardsToDisplayNextJump, MetaQuestCompletedInfo);
                    _metaQuestrewardsToDisplayNextJump.Clear();
                }
                
            }
        }
        
        public void DisplayRewards(List<RewardModel> rewardsList, ContextInfo messageInfo)
        {
            foreach (var rawReward in rewardsList)
            {
                var reward = rawReward;

                // Before granting, this fires the reward message's local completion.
                if (reward.rewardMessage != null)
                {
                    reward.rewardMessage.OnActionCompleteLocal();
                }

                // Credits are granted here and never get a floating card. Upgrade auto-equip runs
                // only when an UpgradeManager exists.
                if (reward is RewardType_Credits)
                {
                    reward.AttemptGrant();
                    
                    if(UpgradeManager.Instance!= null) UpgradeManager.Instance.AttemptAutoEquipNewUpgrade();
                }
                else
                {
                    GrantReward(reward);
                }
            }
        }
        
        public void GrantReward(RewardModel reward)
        {
            // The flag is set before display so the reward is marked for immediate granting.
            reward.attemptToGrantImmediately = true;
            DisplayReward(reward);
        }

        public void DisplayReward(RewardModel reward)
        {
            
            // A reward already on screen is left alone, so granting the same instance twice while
            // it is visible shows it once.
            if (_displayedRewards.ContainsKey(reward))
            {
                
            }
            else if (gameObject.scene != null)
            {
                // A null result means no container could be created. That has already been logged,
                // and nothing is shown.
                var ui = AddRewardContainer(reward);
                if (ui == null) return;
                var glow = ui.Q<VisualElement>("RewardGlow");
                // The card's Y position moves linearly to this component's Y plus 13 over 6 s.
                // When the tween completes, OnRewardHidden removes the container.
                DOTween.To(() => ui.transform.position.y,
                        y => ui.transform.position = new Vector3(ui.transform.position.x, y, ui.transform.position.z),
                        transform.position.y + 13f, UI_SHOW_DURATION)
                    .SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        OnRewardHidden(reward);
                    });

                // The glow fades in over 2 s, holds for 3 s (6 − 3) and fades out over 2 s. The
                // fade-out therefore spans 5 s to 7 s, while the move tween's completion at 6 s
                // removes the container.
                Sequence s = DOTween.Sequence();
                s.Append(DOTween.To(() => glow.style.opacity.value, t => glow.style.opacity = t, 1f, 2f));
                //When we should start to fade off the screen
                s.AppendInterval(UI_SHOW_DURATION - 3f);
                s.Append(DOTween.To(() => glow.style.opacity.value, t => glow.style.opacity = t, 0f, 2f));
            }
        }

        public RewardVE AddRewardContainer(RewardModel reward)
        {
            // If no container can be created, an error is logged and null is returned.
            var rewardContainer = LocalPlayerHUDController.CreateRewardContainer();
            if (rewardContainer is null)
            {
                Debug.LogError($"> Can not create reward container");
                return null;
            }

            var rewardVe = new RewardVE();
            
            rewardContainer.Add(rewardVe);
            rewardContainer.SetDisplay(true);
            // The glow starts transparent so the sequence in DisplayReward can fade it in from 0.
            rewardContainer.Q<VisualElement>("RewardGlow").SetOpacity(0f);
            rewardContainer.AddToClassList(REWARD_CONTAINER_SHOWING);
            
            UIManager.Instance.PlayAudio(3000);

            // The localized name and description are bound to the card's labels and refreshed at
            // once, so they show text right away.
            reward.RewardName.Set(rewardVe.nameLabel);
            reward.RewardDescription.Set(rewardVe.rewardDescriptionLabel);
            reward.RewardName.UpdateLocalizedString();
            reward.RewardDescription.UpdateLocalizedString();
            
            reward.RewardImage.Set(rewardVe.icon);
            reward.LoadedIcon = rewardVe.icon;
            
            reward.RewardRarity.Set(rewardVe.rewardRarityLabel);
            

            // The rarity colour is looked up twice and used for both the outline and the text.
            rewardVe.rewardRarityLabel.style.unityTextOutlineColor = RewardManager.Instance.configData.GetRarityColor(reward.RewardRarity);
            rewardVe.rewardRarityLabel.style.color = RewardManager.Instance.configData.GetRarityColor(reward.RewardRarity);
            
            // The class is "RewardRarity-" followed by the rarity's string form, which lets USS
            // style cards per rarity.
            rewardVe.AddToClassList($"RewardRarity-{reward.RewardRarity}");

            // The container, not the returned RewardVE, is what gets stored, so OnRewardHidden
            // removes the whole card.
            reward.associatedVe = rewardContainer;
            // Dictionary.Add throws on a duplicate key, which is why DisplayReward checks
            // ContainsKey before calling here.
            _displayedRewards.Add(reward, rewardContainer);

            return rewardVe;
        }

        public void OnRewardHidden(RewardModel reward)
        {
            //Clean up
            if (_displayedRewards.TryGetValue(reward, out var container))
            {
                container.RemoveFromHierarchy();
            }
            // Remove does nothing if the reward is absent, so a repeat call is harmless.
            _displayedRewards.Remove(reward);
        }

        public void AddRandom()
        {
            // This picks one random loaded AbilityType and shows it through the normal display
            // path.
            var random = LoadData.LoadAllDataOfType<AbilityType>().ToList().GetRandomElement();
            DisplayReward(random);
        }
    }
}
