/*
 * Lists the unlockable items of one category in a grid and builds text explaining where a locked
 * item can be found. Show reloads the show-locked preference, fetches the category's items,
 * reorders them with AddUnlocked and rebuilds the grid, so a grid index and an _items index name
 * the same item. ItemsSelected and the Select methods move between the two by index or by GUID.
 * The acquisition methods walk the account's difficulty-level holders and their reward pools,
 * turning pool contents into percent chances that are summed per source text. The source,
 * achievement and DLC lines carry their localized prefixes only after GetLocalizationStrings has
 * completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Object;
using SYSALIN.Game.Player;
using Gameplay.Hub;
using ResourceAssets;
using UI.Core;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UIElements;

namespace UI.PersonalLoadout
{
    public partial class ItemSelectionPanel
    {
        /// <summary>
        /// Grid holding one entry per element of _items; the selection methods below read and write
        /// its SelectedIndex and SelectedSlot.
        /// </summary>
        public GridScrollView  _cosmeticItems;
        public VisualElement   Root;
        public Toggle          _showLockedToggle;
        /// <summary>
        /// Custom accessors forward subscriptions to _onEntrySelected. Handlers get the category,
        /// the picked item's GUID, and whether its index is at or past _lockedIndexStart.
        /// </summary>
        public event Action<IUnlockableDataContainer, GUIDUnion, bool> OnEntrySelected
        {
            add => _onEntrySelected += value;
            remove => _onEntrySelected -= value;
        }
        private Action<IUnlockableDataContainer, GUIDUnion, bool> _onEntrySelected;
        public bool InUse { get; set; }

        public bool ShowLocked { 
            get
            {
                return _showLockedSetting;
            }
            set
            {
                // Show reloads the saved preference through LoadPref, so this value lasts only if
                // it was saved first, as OnShowLockedChanged does.
                _showLockedSetting = value;
                Show(Category);
            }
        }

        /// <summary>
        /// Static, so every panel instance shares the last picked index per category; each pick
        /// overwrites that category's entry.
        /// </summary>
        public static readonly Dictionary<IUnlockableDataContainer, int> RecentIndexesByContainer = new Dictionary<IUnlockableDataContainer, int>();

        /// <summary>
        /// Set by Show to the item count after AddUnlocked; ItemsSelected compares the picked index
        /// against it.
        /// </summary>
        public int _lockedIndexStart;

        /// <summary>
        /// Compared with the grid's SelectedSlot in ItemsSelected; only a slot that differs makes a
        /// multi-slot item reselect its slot's contents.
        /// </summary>
        public int _lastMultiSlot = 0;
        public bool ShowLockedItemDropChances = false;
        public bool _showLockedSetting;
        public string _foundInLocalized;
        public string _notFoundLocalized;
        public string _achievementLocalized;
        public string _dlcLocalized;

        public IUnlockableDataContainer Category { 
            get
            {
                return _container;
            }
            set
            {
                _container = value;
            }
        }
        public IUnlockableDataContainer _container;

        /// <summary>
        /// The entries shown for the current category, in grid order.
        /// </summary>
        public List<IPresentableResourceAsset> _items;

        /// <summary>
        /// The panel made last; the loadout terminal works with it.
        /// </summary>
        public static ItemSelectionPanel Instance { get; set; }

        public ItemSelectionPanel()
        {
            Instance = this;
        }

        public void ItemsSelected(int index)
        {
            IUnlockableDataContainer container = _container;
            
            IPresentableResourceAsset asset = _items[index];
            RecentIndexesByContainer[container] = index;
            // When the grid's slot differs from _lastMultiSlot and the picked item holds several
            // slots, the grid selection moves to whatever that item has in the selected slot.
            if (_lastMultiSlot != _cosmeticItems.SelectedSlot && _items[index] is IDefaultableMultiSlotContainer multiSlotContainer)
            {
                SelectCurrentMultiSlotItemIn(multiSlotContainer, _cosmeticItems.SelectedSlot);
            }
            // Invoked without a null check, so at least one handler must be subscribed through
            // OnEntrySelected before a pick arrives.
            _onEntrySelected(container, asset.GUID, index >= _lockedIndexStart);
        }

        public void Show(IUnlockableDataContainer container)
        {
            // Reloads the saved show-locked flag first, so the list below and the toggle follow
            // the stored preference rather than an unsaved value.
            LoadPref();
            // The category filters the account's unlockable inventory objects, and the flag
            // decides whether locked items are included.
            List<IPresentableResourceAsset> items = container.GetPresentableItemList(AccountManager.Instance.Inventory.GetAllObjectsOfType<IUnlockable>(), _showLockedSetting);
            items = AddUnlocked(items);
            _lockedIndexStart = items.Count;
            _items = items;
            // Cleared before rebuilding, so entries from a previous category can't shift the index
            // mapping.
            _cosmeticItems.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                VisualElement iconContainer = new VisualElement();
                iconContainer.style.width = Length.Percent(100);
                iconContainer.style.height = Length.Percent(100);
                iconContainer.style.backgroundScaleMode = ScaleMode.ScaleToFit;
                
                IPresentableResourceAsset item = items[i];
                // Only items that are unlocked, or need no unlock, get an icon image; every item
                // gets a grid entry, so grid positions and item indices match.
                if (item.UnlockableBehaviour.UnlockType == UnlockType.None || item.UnlockableBehaviour.Unlocked)
                {
                    iconContainer.style.backgroundImage = new StyleBackground(item.Icon.Get());
                }
                _cosmeticItems.AddItem(iconContainer);
            }

            // -1 leaves no entry selected until a pick or a Select method sets one.
            _cosmeticItems.SelectedIndex = -1;
            // Assigned only after the grid is rebuilt; ItemsSelected reads _container as the
            // dictionary key and event argument.
            Category = container;
            _cosmeticItems.ScrollToItem(_cosmeticItems.SelectedIndex);
        }

        /// <summary>
        /// Each match assigns the grid's SelectedIndex, so with several matches the last assignment
        /// comes from the multi-slot loop, slot by slot, after all whole suits.
        /// </summary>
        public void SelectAllCurrentLoadoutItems()
        {
            foreach(var container in PlayerManager.instance.localPlayer.behaviour.loadoutDefaults.defaultsWholeSuits)
            {
                SelectCurrentItemIn(container.Get());
            }
            foreach(var container in PlayerManager.instance.localPlayer.behaviour.loadoutDefaults.defaultsMultislot)
            {
                var defaultables = container.Get();
                for(int i=0; i < defaultables.GetNumberOfSlots(); i++)
                {
                    SelectCurrentMultiSlotItemIn(defaultables, i);
                }
            }
        }
        
        public void SelectCurrentItemIn(IUnlockableDataContainer container)
        {
            // Returns quietly for a null container, or before Show has filled _items.
            if (container == null || _items == null)
            {
                return;
            } 
            // Matches on the container's own GUID; with no match the current grid selection is
            // left unchanged.
            int index = _items.FindIndex(a => 
                container.GUID == a.GUID);
            if (index != -1)
            {
                _cosmeticItems.SelectedIndex = index;
            }
        }

        public void SelectCurrentMultiSlotItemIn(IDefaultableMultiSlotContainer container, int slot)
        {
            if (container == null || _items == null)
            {
                return;
            }
            // GetItemInSlot is called again for every item compared, and its result's GUID is
            // matched against each entry.
            int index = _items.FindIndex(a => 
                container.GetItemInSlot(slot).GUID == a.GUID);
            if (index != -1)
            {
                _cosmeticItems.SelectedIndex = index;
            }
        }

        public void Hide()
        {
        }

        /// <summary>
        /// Saves the new value first, then refreshes the view.
        /// </summary>
        public void OnShowLockedChanged(ChangeEvent<bool> evt)
        {
            _showLockedSetting = evt.newValue;
            // Must come before the ShowLocked assignment: Show calls LoadPref, which would
            // otherwise put the old saved value back into _showLockedSetting.
            SavePref();
            ShowLocked = evt.newValue;
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// The using declaration disposes the pref entry when the method returns.
        /// </summary>
        public void LoadPref()
        {
            using IPrefEntry entry = PrefRepo.GetEntry("PlayerLoadout", "ShowLocked", PrefType.Bool);

            _showLockedSetting = entry.GetBool();
            // Updates the toggle without raising a ChangeEvent, so loading the preference runs no
            // change handler.
            _showLockedToggle.SetValueWithoutNotify(_showLockedSetting);
        }

        public void SavePref()
        {
            using IPrefEntry playerLoadoutShowLockedPrefEntry = PrefRepo.GetEntry("PlayerLoadout", "ShowLocked", PrefType.Bool);

            playerLoadoutShowLockedPrefEntry.SetBool(_showLockedSetting);
        }

        /// <summary>
        /// Splits the items into two groups, sorts each and concatenates them into a new list; the
        /// input list is not reordered.
        /// </summary>
        public List<IPresentableResourceAsset> AddUnlocked(List<IPresentableResourceAsset> items)
        {
            List<IPresentableResourceAsset> firstUnlocked = new List<IPresentableResourceAsset>();
            List<IPresentableResourceAsset> lastUnlocked = new List<IPresentableResourceAsset>();

            foreach (var item in items)
            {
                // An item goes first if it is unlocked, is of UnlockType.Item, or is not an
                // achievable progression unlock; only locked, achievable progression unlocks of
                // another type go last.
                if (!item.UnlockableBehaviour.Achievable || !item.UnlockableBehaviour.ProgressionUnlock 
                                                         || item.UnlockableBehaviour.UnlockType == UnlockType.Item 
                                                         || item.UnlockableBehaviour.Unlocked)
                {
                    firstUnlocked.Add(item);
                }
                else
                {
                    lastUnlocked.Add(item);
                }
            }
            // String.CompareTo orders names by the current culture's rules.
            firstUnlocked.Sort((x, y) => x.GetItemName().CompareTo(y.GetItemName()));

            // The locked progression items are ordered by ResourceAssetComparison, that is, by how
            // many items a hub configuration lists.
            lastUnlocked.Sort(ResourceAssetComparison);

            firstUnlocked.AddRange(lastUnlocked);

            return firstUnlocked;
        }

        /// <summary>
        /// Mirror of AddUnlocked: locked, achievable, non-item progression unlocks come first,
        /// sorted by name, and everything else follows, sorted by ResourceAssetComparison.
        /// </summary>
        public List<IPresentableResourceAsset> AddLocked(List<IPresentableResourceAsset> items)
        {
            List<IPresentableResourceAsset> firstLocked = new List<IPresentableResourceAsset>();
            List<IPresentableResourceAsset> lastLocked = new List<IPresentableResourceAsset>();

            foreach (var item in items)
            {
                if (item.UnlockableBehaviour.Achievable && item.UnlockableBehaviour.ProgressionUnlock 
                                                        && item.UnlockableBehaviour.UnlockType != UnlockType.Item 
                                                        && !item.UnlockableBehaviour.Unlocked)
                {
                    lastLocked.Add(item);
                }
                else
                {
                    firstLocked.Add(item);
                }
            }

            lastLocked.Sort((x, y) => x.GetItemName().CompareTo(y.GetItemName()));
            firstLocked.Sort(ResourceAssetComparison);

            lastLocked.AddRange(firstLocked);
            return lastLocked;
        }

        /// <summary>
        /// Sorts in ascending order of item count. A ProgressionHubConfigurationDef ranks by its
        /// itemList size and any other asset counts as 0. For example, a config listing 3 items
        /// against a plain asset gives 3 - 0 = 3, so the config sorts after it.
        /// </summary>
        public static int ResourceAssetComparison(IPresentableResourceAsset x, IPresentableResourceAsset y)
        {
            int xPriority = x is ProgressionHubConfigurationDef ? (x as ProgressionHubConfigurationDef).itemList.Count : 0;
            int yPriority = y is ProgressionHubConfigurationDef ? (y as ProgressionHubConfigurationDef).itemList.Count : 0;
            return xPriority - yPriority;
        }

        public string GetAcquisitionInfo(IPresentableResourceAsset resourceAsset)
        {
            // Unlocked items need no acquisition text and yield null, not an empty string.
            if(resourceAsset.UnlockableBehaviour.Unlocked) return null;

            // Copy of the base drop chances, so the merges below add into this dictionary and
            // leave the asset's own dictionary untouched.
            var questDrops = new Dictionary<string, float>(resourceAsset.UnlockableBehaviour.BaseDropChances);
            var rarities = new HashSet<RarityType>();
            // Collects rarities from each unlocked difficulty-level holder with a nonzero GUID;
            // the set keeps each rarity once.
            foreach(var difficultyLevelsHolder in AccountManager.Instance.Inventory.GetAllObjectsOfType<IDifficultyLevelsHolder>().Where(x => 
                x.GUID != GUIDUnion.zero && (x as IGuidAssetBehaviour).IsUnlocked))
            {
                foreach(var difficultyLevel in difficultyLevelsHolder.DifficultyLevels)
                {
                    rarities.Add(difficultyLevel.ResourceFindModifier.Rarity);
                }
            }
            // Rarities from locked holders are added only when the resource asset, cast to
            // IGuidAssetBehaviour, reports itself unlocked.
            foreach(var difficultyLevelsHolder in AccountManager.Instance.Inventory.GetAllObjectsOfType<IDifficultyLevelsHolder>().Where(x => 
                x.GUID != GUIDUnion.zero && !(x as IGuidAssetBehaviour).IsUnlocked))
            {
                foreach(var difficultyLevel in difficultyLevelsHolder.DifficultyLevels)
                {
                    if((resourceAsset as IGuidAssetBehaviour).IsUnlocked)
                    {
                        rarities.Add(difficultyLevel.ResourceFindModifier.Rarity);
                    }
                }
            }
            // For each rarity, the chances from all unlocked holders' reward pools are summed into
            // questDrops by source text.
            foreach(var rarity in rarities)
            {
                questDrops = MergeSourceAndDropChance(questDrops, GetSources(resourceAsset, rarity));
            }
            string info = "";
            foreach(var pair in questDrops)
            {
                // Each source gives one entry; a zero chance prints only the source name and the
                // dash, with no percentage.
                info += pair.Key+" - "+(pair.Value != 0 ? pair.Value+"% chance\n" : "");
            }
            // Achievement and DLC text is appended inside lookup callbacks. Because info is
            // captured and strings are immutable, that text is in the result only if the callbacks
            // run before the return.
            AccountManager.Instance.Inventory.GetByGuid<AchievementDef>(resourceAsset.UnlockableBehaviour.AchievementData.AchievementDef.GUID, a => info += _achievementLocalized, null);
            foreach(var dlc in resourceAsset.UnlockableBehaviour.AssociatedDLC)
            {
                AccountManager.Instance.Inventory.GetByGuid<GameDLCDef>(dlc.GUID, d => info += _dlcLocalized+d.DisplayName+"\n", null);
            }
            return info;
        }

        /// <summary>
        /// Asks each unlocked holder's reward group for this item's chance at one rarity, with that
        /// rarity weighted 1 and one reward, and sums results that share a source text.
        /// </summary>
        public Dictionary<string, float> GetSources(IPresentableResourceAsset cc, RarityType rarity)
        {
            var questDrops = new Dictionary<string, float>();

            foreach(var difficultyLevelsHolder in AccountManager.Instance.Inventory.GetAllObjectsOfType<IDifficultyLevelsHolder>().Where(x => x is IGuidAssetBehaviour && 
                x.GUID != GUIDUnion.zero && (x as IGuidAssetBehaviour).IsUnlocked))
            {
                // With weight 1f and one reward, a pool holding 4 items that favour cc in this
                // rarity yields 1 / 1 / 4 * 100 = 25.
                var sourceDropChances = GetSourceAndDropChance(cc, difficultyLevelsHolder.RewardGroup.Get(), new Dictionary<RarityType, float> { { rarity, 1f } }, rarity, 1);
                if(sourceDropChances != null) questDrops = MergeSourceAndDropChance(questDrops, sourceDropChances);
            }

            return questDrops;
        }

        /// <summary>
        /// Returns at most one source. Only rarity, level and enemy reward pools are handled; any
        /// other pool type gives an empty dictionary.
        /// </summary>
        public Dictionary<string, float> GetSourceAndDropChance(IPresentableResourceAsset cc, RewardPoolDef rewardPoolDef, Dictionary<RarityType,float> rarityDropChances, RarityType rarity, int rewardsInRarity)
        {
            var sources = new Dictionary<string, float>();

            var source = GetSource(rarity, rewardPoolDef);

            if (rewardPoolDef is IRarityRewardPool irr)
            {
                var dcs = irr.GetDropChances();
                // Counts the pool's entries in this rarity that are IUnlockable and favour cc's
                // GUID; a missing rarity counts as 0.
                int itemsInRarity = dcs.ContainsKey(rarity) ? dcs[rarity].Keys.Where(x => x is IUnlockable && (x as IUnlockable).UnlockableBehaviour.IsFavoured(cc.GUID)).Count() : 0;
                // Float division splits the rarity's chance evenly over rewards and matching
                // items, and a count of 0 gives 0. rarityDropChances must hold the rarity whenever
                // the count is nonzero.
                var dc = itemsInRarity != 0 ? rarityDropChances[rarity] / rewardsInRarity / itemsInRarity * 100 : 0f;
                sources.Add(source, dc);
            }
            else
            {
                if (rewardPoolDef is ILevelRewardPool ilr)
                {
                    var dcs = ilr.GetDropChances();
                    // Level pools nest by rarity and then by the rarity's name string; both keys
                    // must exist for any item to count.
                    var itemCount = dcs.ContainsKey(rarity) && dcs[rarity].ContainsKey(rarity.ToString()) ? dcs[rarity][rarity.ToString()].Keys.Where(x => x is IUnlockable && (x as IUnlockable).UnlockableBehaviour.IsFavoured(cc.GUID)).Count() : 0;
                    var dc = itemCount != 0 ? rarityDropChances[rarity] / rewardsInRarity / itemCount * 100 : 0f;
                    sources.Add(source, dc);
                }
                else
                {
                    if(rewardPoolDef is IEnemyRewardPool ier)
                    {
                        var dcs = ier.GetDropChances();
                        var itemCount = dcs.ContainsKey(rarity) && dcs[rarity].ContainsKey(rarity.ToString()) ? dcs[rarity][rarity.ToString()].Keys.Where(x => x is IUnlockable && (x as IUnlockable).UnlockableBehaviour.IsFavoured(cc.GUID)).Count() : 0;
                        var dc = itemCount != 0 ? rarityDropChances[rarity] / rewardsInRarity / itemCount * 100 : 0f;
                        // Enemy pools add the enemy's name to the source text, so each enemy keeps
                        // its own entry after merging.
                        source = source + " defeating " + ier.EnemyName;
                        sources.Add(source, dc);
                    }
                    
                }
            }

            return sources;
        }

        /// <summary>
        /// Puts the localized found-in text before the pool's text for the rarity; an unlisted
        /// rarity falls back to the common text.
        /// </summary>
        public string GetSource(RarityType sourceRarity, RewardPoolDef rewardPoolDef)
        {
            switch(sourceRarity)
            {
                case RarityType.Common :
                    return _foundInLocalized + " " + rewardPoolDef.CommonText;
                case RarityType.Rare :
                    return _foundInLocalized + " " + rewardPoolDef.RareText;
                case RarityType.Epic :
                    return _foundInLocalized + " " + rewardPoolDef.EpicText;
                case RarityType.Legendary :
                    return _foundInLocalized + " " + rewardPoolDef.LegendaryText;
                default :
                    return _foundInLocalized + " " + rewardPoolDef.CommonText;
            }
        }

        /// <summary>
        /// Changes and returns original, adding chances for keys already present. For example,
        /// merging {A: 10, B: 5} into {A: 25} leaves {A: 35, B: 5}.
        /// </summary>
        public Dictionary<string, float> MergeSourceAndDropChance(Dictionary<string, float> original, Dictionary<string, float> toMerge)
        {
            foreach(var pair in toMerge)
            {
                if(original.ContainsKey(pair.Key)) original[pair.Key] += pair.Value;
                else original.Add(pair.Key, pair.Value);
            }
            return original;
        }

        /// <summary>
        /// Writes one line per source with its percent and the not-found text, then a space and the
        /// acquisition info.
        /// </summary>
        public string FormatAcquisitionRarityInfo(Dictionary<string, float> sourcesAndDropChance, string acquisitionInfo)
        {
            string text = "";
            foreach(var source in sourcesAndDropChance)
            {
                text += source.Key + " - " + source.Value + "% " + _notFoundLocalized+"\n";
            }
            text += " " + acquisitionInfo;
            return text;
        }
        
        /// <summary>
        /// The requests are asynchronous. Each field keeps its previous value, null at first, until
        /// its handle completes, and a null field adds nothing when concatenated in the builders
        /// above.
        /// </summary>
        public void GetLocalizationStrings()
        {
            LocalizationSettings.StringDatabase.GetLocalizedStringAsync("Hub_UI_Loadout", "street_udin_phrase_deck_found_in").Completed += handle =>
            {
                _foundInLocalized = handle.Result;
            };
            LocalizationSettings.StringDatabase.GetLocalizedStringAsync("Hub_UI_Loadout", "foundNotReceivedLevelRewards").Completed += handle =>
            {
                _notFoundLocalized = handle.Result;
            };
            LocalizationSettings.StringDatabase.GetLocalizedStringAsync("Hub_UI_Loadout", "street_udin_phrase_deck_achievement").Completed += handle =>
            {
                _achievementLocalized = handle.Result;
            };
            LocalizationSettings.StringDatabase.GetLocalizedStringAsync("Hub_UI_Loadout", "street_udin_phrase_deck_sold_in").Completed += handle =>
            {
                _dlcLocalized =  handle.Result;
            };
        }
    }
}
