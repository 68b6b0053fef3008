/*
 * Stores codex entries as an asset container, returns an entry's context info by GUID, and counts
 * entries for unlock progress. Both counting methods walk Assets with the same filter. Entries
 * unlocked from the start are skipped. Entries with no minimal game mode are counted. Entries tied
 * to a game mode are counted only when that mode appears among the local challenges. The unlocked
 * count also skips entries that report themselves as locked.
 */
using Lore;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Lore.Codex;
[CreateAssetMenu(fileName = "CodexContainer", menuName = "CG/Containers/CodexContainer")]
public class CodexContainer : ResourceAssets.ResourceAssetContainer<CodexContainer, Lore.Codex.CodexEntry, CodexItem>, IUnlockableDataContainer, IResourceAssetContainer, IContextInfoDataContainer
{
    [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;

    public List<CodexCategory> RootCategories;
    public IUnlockableDataContainer.EUnlockCategory Category
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => category;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IResourceAssetContextInfo GetContext(GUIDUnion guid)
    {
        // The null-conditional returns null when no entry matches the GUID, instead of throwing.
        return Get(guid)?.ContextInfo;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetTotalAmountUnlockableEntries()
    {
        // Without assets there is nothing to count, so the total is zero rather than an exception.
        if (Assets == null)
        {
            return 0;
        }

        int result = 0;

        foreach (CodexItem itemDef in Assets)
        {
            // Entries granted at the start are left out, so they count toward neither the total
            // nor the unlocked amount.
            if (itemDef.InitialUnlock)
            {
                continue;
            }

            if (itemDef.Context.MinimalGameMode == EGameModeOverride.None)
            {
                result++;
                continue;
            }

            bool found = false;

            // This is a linear search. An item whose minimal mode is missing from the local
            // challenges is left out of the count.
            foreach (EGameModeOverride gameModeOverride in GameModes.GetAllLocalChallenges())
            {
                if (gameModeOverride != itemDef.Context.MinimalGameMode)
                {
                    continue;
                }

                found = true;
                break;
            }

            if (!found)
            {
                continue;
            }

            result++;
        }

        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetLocalAmountUnlockedEntries()
    {
        if (Assets == null)
        {
            return 0;
        }

        int result = 0;

        foreach (CodexItem itemDef in Assets)
        {
            // IsLocked is read through the IPresentableResourceAsset interface, so only entries
            // the player has unlocked pass this check.
            if (itemDef.InitialUnlock || ((IPresentableResourceAsset)itemDef).IsLocked)
            {
                continue;
            }

            if (itemDef.Context.MinimalGameMode == EGameModeOverride.None)
            {
                result++;
                continue;
            }

            bool found = false;

            foreach (EGameModeOverride gameModeOverride in GameModes.GetAllLocalChallenges())
            {
                if (gameModeOverride != itemDef.Context.MinimalGameMode)
                {
                    continue;
                }

                found = true;
                break;
            }

            if (!found)
            {
                continue;
            }

            result++;
        }

        return result;
    }
}
