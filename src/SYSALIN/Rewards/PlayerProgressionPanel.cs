using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game.Player;
using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Rewards
{
    /// <summary>
    /// The player's progression screen: its tab ribbon, the local player whose rewards it shows,
    /// which rewards are still unseen, the panels that take input once the local player is known,
    /// and the item selected in them.
    /// </summary>
    public class PlayerProgressionPanel : MonoBehaviour
    {
        public static PlayerProgressionPanel Instance { get; private set; }

        /// <summary>
        /// The tabs of the screen (0: unlocks, 1: crew, 2: DLC); the first TabsRibbon of the
        /// screen's document when not set; it opens on its first tab.
        /// </summary>
        public TabsRibbon ribbon;

        /// <summary>
        /// This client's networked player; null until it exists.
        /// </summary>
        public NetworkedPlayer localPlayer;

        public RewardProgressData progressData = new RewardProgressData();

        /// <summary>
        /// The panels registered for input; they are enabled once the local player is known.
        /// </summary>
        public readonly List<VisualElement> interactiveContainers = new List<VisualElement>();

        /// <summary>
        /// The item selected in one of the panels; null when none is.
        /// </summary>
        public VisualElement SelectedItem { get; private set; }

        public event Action<VisualElement> SelectedItemChanged;

        public void Awake()
        {
            Instance = this;
        }

        public IEnumerator Start()
        {
            if (ribbon == null)
            {
                UIDocument doc = GetComponent<UIDocument>();
                if (doc != null)
                    ribbon = doc.rootVisualElement.Q<TabsRibbon>();
            }
            ribbon?.Init();

            yield return NetworkedPlayer.LocalPlayerInstanceCo(player => localPlayer = player);

            foreach (VisualElement container in interactiveContainers)
                container.SetEnabled(true);
        }

        public void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        /// <summary>
        /// Registers a panel for input: it is disabled until the local player is known.
        /// </summary>
        public void RegisterForInteractive(VisualElement container)
        {
            if (container == null || interactiveContainers.Contains(container))
                return;
            interactiveContainers.Add(container);
            container.SetEnabled(localPlayer != null);
        }

        /// <summary>
        /// Keeps the item selected in a panel (null: none) and tells the listeners.
        /// </summary>
        public void SyncSelectedItem(VisualElement item)
        {
            if (SelectedItem == item)
                return;
            SelectedItem = item;
            SelectedItemChanged?.Invoke(item);
        }
    }

    /// <summary>
    /// The rewards the player got and hasn't looked at yet.
    /// </summary>
    public class RewardProgressData
    {
        public readonly List<GUIDUnion> UnseenRewards = new List<GUIDUnion>();

        public event Action UnseenRewardsChanged;

        public void AddUnseenReward(GUIDUnion reward)
        {
            UnseenRewards.Add(reward);
            UnseenRewardsChanged?.Invoke();
        }

        /// <summary>
        /// Marks every reward as seen.
        /// </summary>
        public void ClearUnseenRewards()
        {
            if (UnseenRewards.Count == 0)
                return;
            UnseenRewards.Clear();
            UnseenRewardsChanged?.Invoke();
        }
    }
}
