/*
 * Chooses a drop for a hook. It pools every entry's AllOptions, reads the advanced-loot perk
 * percentage from the scene, and scans the options against rarity thresholds. It then returns an
 * option and a quantity from the first entry it reaches, drawing both from the supplied random
 * source. When there are no entries it returns (null, 0).
 */
using ResourceAssets;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class controls how much of each item will be dropped once a Hook uses it to generate a drop
/// </summary>

[CreateAssetMenu(fileName = "DropBucket", menuName = "CG/DropBucket", order = 1)]
public class DropBucket : ScriptableObject
{
    /// <summary>
    /// Each entry carries Options with rarities, an IgnoreRarity flag and an inclusive Amount
    /// range.
    /// </summary>
    public List<DropBucketEntry> Entries;

    public (CraftableItemRef loot, int number) GetDrop(System.Random rnd)
    {
        var dropRandom = 0f;
        
        var chance = 0f;

        // The size of this pool is the denominator for equal shares when an entry ignores rarity.
        var allItems = new List<CraftableItemRef>();

        foreach (var dropbucketEntry in Entries)
        {
            allItems.AddRange(dropbucketEntry.AllOptions);
        }

        var advencedLootTotalModifiers = 0.0f;

        // Looked up in the scene on every call; with no PerkModifiers present the modifier stays
        // 0.
        var modifiers = FindObjectOfType<PerkModifiers>();

        if (modifiers is null == false)
            advencedLootTotalModifiers = modifiers.AdvancedLoot_Number;

        // The perk value is a percentage, so 20 becomes 0.2.
        var modsToWork = advencedLootTotalModifiers/100f;
            
        foreach (var dropbucketEntry in Entries)
        {
            foreach (var option in dropbucketEntry.Options)
            {
                if (dropbucketEntry.IgnoreRarity)
                {
                    // Equal share across the whole pool: with 4 pooled items each option adds
                    // 0.25.
                    chance += 1f / allItems.Count;
                }
                else
                {
                    chance += option.Rarity.DropChance;
                }
                
                var mod = modsToWork;
                var found = false;

                // Uncommon halves the perk bonus and also halves the whole threshold, and Rare
                // does the same with quarters; other rarity names get no bonus. For example,
                // chance 0.5 and bonus 0.2 give an Uncommon threshold of (0.5 + 0.1) / 2 = 0.3.
                switch (option.Rarity.Name)
                {
                    case "Common":
                        if (dropRandom < chance + mod)
                            found = true;
                        break;
                    case "Uncommon":
                        mod = modsToWork/2;
                        if (dropRandom < (chance + mod) / 2)
                            found = true;
                        break;
                    case "Rare":
                        mod = modsToWork/4;
                        if (dropRandom < (chance + mod) / 4)
                            found = true;
                        break;
                    default:
                        if (dropRandom < chance)
                            found = true;
                        break;
                }

                if (found)
                    break;
            }

            // Amount is inclusive at both ends: Start 2 and End 4 call Next(2, 5), giving 2, 3 or
            // 4. If End is not above Start, the count is Start.
            var amount = dropbucketEntry.Amount.Start;
            if (dropbucketEntry.Amount.End > dropbucketEntry.Amount.Start)
            {
                amount = rnd.Next(dropbucketEntry.Amount.Start, dropbucketEntry.Amount.End + 1);
            }

            // The option is picked uniformly from this entry's Options with rnd, and the return
            // ends the method inside the first entry.
            return (dropbucketEntry.Options[rnd.Next(0, dropbucketEntry.Options.Count)], amount);
        }

        {
            // Reached only when Entries has no items.
            return (null, 0);
        }
    }
}
