using ResourceAssets;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Client.Player.Interactions;
using SYSALIN.Ship.Object;
using UnityEngine.Assertions;
using SYSALIN.Rewards;
using SYSALIN.Profile;
using Code.Utilities.Attributes;

[CreateAssetMenu(menuName = "ScriptableObjects/Quests/RewardPool")]
public partial class RewardPool : ScriptableObject, ISelfReferencingResourceAsset
{
    [SerializeField] public List<RarityDropChance> rarityDropChancesList;

    public List<UnlockItemRef> Rewards;
    [System.NonSerialized] public List<UnlockItemRef> _pulledRewards = new();

    [Range(0f, 1f), Tooltip("Control the tolerance of getting duplicates. A higher value allows for more duplicates."), SerializeField]
    public float duplicateTolerance = .5f;

    [BoolToggleButtons("Include Higher", "Only Lower"), SerializeField]
    public bool canSearchUpwardsForNonDuplicates;

    [SerializeField] public GUIDUnion containerGuid;

    [CsTagRef] public ScriptableObjectRef RewardPoolIdentifier;

    public bool _isSearchingUp;

    public GUIDUnion ContainerGuid
    {
        get => containerGuid;
        set => containerGuid = value;
    }

    public ContextInfo ContextInfo => CreateContextInfo();
    /// <summary>
    /// Picks a rarity by weight. For example, with weights 70, 25 and 5 the total is 100, and a
    /// draw of 80 falls into the second entry because 80-70 is still positive and 10-25 is not.
    /// </summary>
    public RarityType DetermineRarity()
    {
        float totalWeight = rarityDropChancesList.Sum(r => r.DropChance);

        float randomWeight = Random.Range(0, totalWeight);
        foreach (var rarityDropChance in rarityDropChancesList)
        {
            randomWeight -= rarityDropChance.DropChance;
            if (randomWeight <= 0)
            {
                return rarityDropChance.Rarity;
            }
        }

        // This is reached only when the list is empty or every weight is zero or negative, so that
        // nothing is ever subtracted down to zero.
        Debug.LogWarning("Failed to determine rarity. This should not happen so check your drop chances!");
        return AverageRarity;
    }

    /// <summary>
    /// When IsServer is true, only rewards that have an Axiom are drawn, and otherwise only those
    /// without one. Rarity is ignored here.
    /// </summary>
    public UnlockItemRef PullRawReward()
    {
        var pool = this.Rewards.Where(r =>
        {
            switch (SYSALIN.Client.CG_Client.IsServer)
            {
                case false:
                    return r.Axiom == null;
                default:
                    return r.Axiom != null;
            }
        }).ToList();
        if (pool == null || pool.Count == 0)
            return null;
        int randIndex = Random.Range(0, pool.Count);
        return pool[randIndex];
    }

    /// <summary>
    /// Prefers a reward of this rarity that the container has not unlocked yet. When there are only
    /// duplicates, a random draw above duplicateTolerance lets it look at higher rarities.
    /// Otherwise it returns the duplicate, or moves to the next rarity or to AverageRarity.
    /// </summary>
    public UnlockItemRef SelectReward(RarityType rarity, bool forceNonDuplicate = false, UnlockItemRef alreadyDecidedDuplicateReward = null)
    {
        // Build the reward pool
        var rewardsOfRarity = GetRewardsOfRarity(rarity);

        // Handle null or empty reward pools
        if (rewardsOfRarity == null || rewardsOfRarity.Count == 0)
        {
            Debug.LogWarning($"Failed to specify valid reward pool with rarity: {rarity}. Defaulting to average");
            rarity = AverageRarity;
            rewardsOfRarity = GetRewardsOfRarity(rarity);
        }

        // Handle null or empty reward pools
        if (rewardsOfRarity == null || rewardsOfRarity.Count == 0)
        {
            Debug.LogWarning("While specifying default reward pool, something went wrong! Still couldn't find a layer above rarity 0");
            // Setting this flag stops the upgrade step further down. It stays set on the asset for
            // later calls, because nothing shown here clears it.
            _isSearchingUp = true;
        }

        UnlockItemRef sourceReward = null;
        int randIndex;

        // If the container is not in PlayerData, nothing is drawn here; the upgrade step below
        // only climbs the rarities and, as the default step needs the container too, the result
        // is null.
        if (PlayerData.metagameDataContainers.TryGetValue(this.ContainerGuid, out var container))
        {
            var unlockedRefs = container.UnlockedUnlockableItemRefs;

            // Seperate the rewards we have previously drawn into rewards of higher/lower rarity that are the same.
            var potentiallyDuplicatedRewards = rewardsOfRarity.Where(r => unlockedRefs.Contains(r)).ToList();
            var nonDuplicatedRewards = rewardsOfRarity.Where(r => !potentiallyDuplicatedRewards.Contains(r)).ToList();

            // find a non duplicate reward
            if (nonDuplicatedRewards.Count > 0)
            {
                randIndex = Random.Range(0, nonDuplicatedRewards.Count);
                return nonDuplicatedRewards[randIndex];
            }
            
            // search up or down for a potential non duplicate reward
            if (nonDuplicatedRewards.Count <= 0)
            {
                // The duplicate is picked once, here, and passed down through the recursive calls,
                // so every fallback ends on that same item.
                if (alreadyDecidedDuplicateReward == null && potentiallyDuplicatedRewards.Count > 0)
                {
                    randIndex = Random.Range(0, potentiallyDuplicatedRewards.Count);
                    alreadyDecidedDuplicateReward = potentiallyDuplicatedRewards[randIndex];
                }
                 
                // With a tolerance of 0.5, the search for a non-duplicate runs about half the
                // time. A tolerance of 1 never runs it unless forceNonDuplicate is set.
                if (forceNonDuplicate || duplicateTolerance < Random.Range(0, 1.0f))
                {
                    if (this.canSearchUpwardsForNonDuplicates)
                    {
                        // Only EPIC and LEGENDARY are searched. A rarity at or above LEGENDARY
                        // skips the upward block, but the second block still checks these same two
                        // rarities.
                        var rarityList = new List<RarityType>() {RarityType.Epic, RarityType.Legendary};
                        foreach (var raritySearch in rarityList)
                        {
                            if (raritySearch > rarity)
                            {
                                var rewardsOfHigherRarity = GetRewardsOfRarity(raritySearch);
                                // Seperate the rewards we have previously drawn into rewards of higher/lower rarity that are the same.
                                var higherPotentiallyDuplicatedRewards =
                                    rewardsOfHigherRarity.Where(r => unlockedRefs.Contains(r)).ToList();
                                var higherNonDuplicatedRewards = rewardsOfHigherRarity
                                    .Where(r => !higherPotentiallyDuplicatedRewards.Contains(r)).ToList()
                                    .OrderBy(r => r.Rarity).ToList();

                                if (higherNonDuplicatedRewards.Count > 0)
                                {
                                    randIndex = Random.Range(0, higherNonDuplicatedRewards.Count);
                                    sourceReward = higherNonDuplicatedRewards[randIndex];

                                    _isSearchingUp = true;
                                    return sourceReward;
                                }
                            }

                            // sourceReward is always null here, so this block runs for each listed
                            // rarity, including ones that are not below the requested rarity.
                            if (sourceReward == null)
                            {
                                var rewardsOfLowerRarity = GetRewardsOfRarity(raritySearch);
                                // Seperate the rewards we have previously drawn into rewards of higher/lower rarity that are the same.
                                var lowerPotentiallyDuplicatedRewards =
                                    rewardsOfLowerRarity.Where(r => unlockedRefs.Contains(r)).ToList();
                                var lowerNonDuplicatedRewards = rewardsOfLowerRarity
                                    .Where(r => !lowerPotentiallyDuplicatedRewards.Contains(r)).ToList();

                                if (lowerNonDuplicatedRewards.Count > 0)
                                {
                                    randIndex = Random.Range(0, lowerNonDuplicatedRewards.Count);
                                    sourceReward = lowerNonDuplicatedRewards[randIndex];
                                    return sourceReward;
                                }
                            }
                        }
                    }
                }
            }

            // If we cannot still find a reward
            // At this point either cannot find one OR were not allowed to search for one
            if (rewardsOfRarity.Count > 0)
            {
                // Search for something to return in the current rarity
                if (alreadyDecidedDuplicateReward == null)
                {
                    randIndex = Random.Range(0, potentiallyDuplicatedRewards.Count);
                    sourceReward = potentiallyDuplicatedRewards[randIndex];
                }
                else
                {
                    sourceReward = alreadyDecidedDuplicateReward;
                }

                return sourceReward;
            }
        }

        // If we still cannot find a reward to give, try to upgrade it
        if (!_isSearchingUp)
        {
            // Search for something in the next Rarity
            var newRarity = rarity + 1;

            // The recursion stops once the rarity reaches GetMaxRewardRarity() or MAX, so it
            // cannot climb without limit.
            if (newRarity < GetMaxRewardRarity() && newRarity < RarityType.MAX)
            {
                return SelectReward(newRarity, forceNonDuplicate, alreadyDecidedDuplicateReward);
            }
        }

        // If we still cannot find a reward to give, default it
        if (rarity != AverageRarity && PlayerData.metagameDataContainers.TryGetValue(this.ContainerGuid, out _))
        {
            return SelectReward(AverageRarity, forceNonDuplicate, alreadyDecidedDuplicateReward);
        }

        return null;
    }

    public List<UnlockItemRef> GetRewardsOfRarity(RarityType rarity)
    {
        return this.Rewards.Where(r =>
        {
            return r.Rarity == rarity && r.Axiom == null;
        }).ToList();
    }

    public Dictionary<RarityType, float> GetRarityDropChances()
    {
        return rarityDropChancesList.ToDictionary(r => r.Rarity, r => r.DropChance);
    }

    /// <summary>
    /// This throws KeyNotFoundException when the container GUID has no entry in PlayerData, unlike
    /// the TryGetValue in SelectReward.
    /// </summary>
    public List<UnlockItemRef> GetNonDuplicatedRewards(List<UnlockItemRef> allRewards)
    {
        var unlockedRefs = PlayerData.metagameDataContainers[this.ContainerGuid].UnlockedUnlockableItemRefs;
        return allRewards.Where(r => !unlockedRefs.Contains(r)).ToList();
    }
}
