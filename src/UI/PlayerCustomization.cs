using System;
using System.Collections.Generic;
using ResourceAssets;
using UI.PersonalLoadout;

namespace UI
{
    /// <summary>
    /// The player's customization choices: the selected emote, the vanity categories with their unseen items, and the ranked tier.
    /// </summary>
    public class PlayerCustomization
    {
        public ConsumableChoices Consumable { get; } = new ConsumableChoices();
        public VanityChoices Vanity { get; } = new VanityChoices();
        public RankedStanding Ranked { get; } = new RankedStanding();
        public UnseenChangeNotifier UnseenChange { get; } = new UnseenChangeNotifier();

        public PlayerCustomization()
        {
            Vanity.Changed += UnseenChange.Raise;
        }

        /// <summary>
        /// The consumables the player carries: the emote the emote key plays.
        /// </summary>
        public class ConsumableChoices
        {
            public ResourceAssetRegistry.RegisteredAsset<EmoteDef> SelectedEmote;
        }

        /// <summary>
        /// Vanity categories by index, and the new items of each that the player has not looked at yet.
        /// </summary>
        public class VanityChoices
        {
            public readonly List<ILockableDataContainer> Categories = new List<ILockableDataContainer>();
            public readonly Dictionary<int, int> UnseenCounts = new Dictionary<int, int>();

            public event Action Changed;

            /// <summary>
            /// The category's index, registering it on first use.
            /// </summary>
            public int GetIndex(ILockableDataContainer category)
            {
                int index = Categories.IndexOf(category);
                if (index < 0)
                {
                    Categories.Add(category);
                    index = Categories.Count - 1;
                }
                return index;
            }

            /// <summary>
            /// Marks the categories from first to last as holding unseen items or as seen; seen clears their counts.
            /// </summary>
            public void SetUnseen(int first, int last, ILockableDataContainer category, int rankedTier, bool unseen)
            {
                for (int i = first; i <= last; i++)
                {
                    if (unseen)
                    {
                        UnseenCounts[i] = Math.Max(1, GetNumUnseen(i));
                    }
                    else
                    {
                        UnseenCounts.Remove(i);
                    }
                }
                Changed?.Invoke();
            }

            public bool GetUnseen(int index) => GetNumUnseen(index) > 0;

            public int GetNumUnseen(int index) => UnseenCounts.TryGetValue(index, out int count) ? count : 0;
        }

        /// <summary>
        /// The player's ranked tier (0 while unranked).
        /// </summary>
        public class RankedStanding
        {
            public int RankedTier;

            public int GetRankedTier() => RankedTier;
        }

        /// <summary>
        /// Raised whenever an item's unseen marker changes.
        /// </summary>
        public class UnseenChangeNotifier
        {
            public event Action OnUnseenChanged;

            public void Raise() => OnUnseenChanged?.Invoke();
        }
    }
}
