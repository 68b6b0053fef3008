/*
 * Asset container that maps emotes to EmoteDef entries. It lists entries for display and returns
 * the default slots as a list of defs flagged as default. For the lobby dance container it orders
 * emotes by the player's unlock order instead of the base ordering.
 */
using System.Collections.Generic;
using Client.Player.Interactions;
using UnityEngine;
using ResourceAssets;
using System.Runtime.CompilerServices;
[CreateAssetMenu(fileName = "EmoteContainer", menuName = "CG/Containers/EmoteContainer")]
public class EmoteContainer : ResourceAssets.ResourceAssetContainer<EmoteContainer, Emote, EmoteDef>, IContextInfoDataContainer, IResourceAssetContainer, IDefaultableMultiSlotContainer, IDefaultableResourceContainer, IUnlockableDataContainer
{
    /// <summary>
    /// Emotes in the default slots, in slot order; GetDefaultAssets returns their defs in this same
    /// order.
    /// </summary>
    public List<Emote> DefaultEmoteSlots;
    [SerializeField] public IUnlockableDataContainer.EUnlockCategory category;
    public IUnlockableDataContainer.EUnlockCategory Category
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => category;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IResourceAssetContextInfo GetContext(GUIDUnion guid)
    {
        return Get(guid).Context;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<(string, GUIDUnion, string)> GetItemEntries()
    {
        // Entries follow the order of Assets; each holds the def's name, guid and context
        // description.
        List<(string, GUIDUnion, string)> entries = new List<(string, GUIDUnion, string)>();
        foreach (EmoteDef itemDef in Assets)
        {
            entries.Add((itemDef.Name, itemDef.GUID, itemDef.Context.Description));
        }
        return entries;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IResourceAsset GetDefaultAsset()
    {
        // Single-default lookup is not supported here; callers must use GetDefaultAssets.
        throw new System.NotSupportedException($"This container uses the {nameof(GetDefaultAssets)} method for default values.");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<IPresentableResourceAsset> GetDefaultAssets()
    {
        List<IPresentableResourceAsset> defaultAssets = new List<IPresentableResourceAsset>();
        // Every def is unflagged first, so one removed from the slots does not stay marked as
        // default. This happens even when there are no slots.
        foreach (EmoteDef itemDef in Assets)
        {
            itemDef.IsDefault = false;
        }
        if (DefaultEmoteSlots == null)
        {
            return defaultAssets;
        }
        foreach (Emote defaultEmoteSlot in DefaultEmoteSlots)
        {
            EmoteDef defaultEmoteDef = Get(defaultEmoteSlot.GUID.GUID);
            if (defaultEmoteDef.Context == null)
            {
                // A missing context is only logged; the def is still flagged and returned.
                Debug.LogError("Tried to access emote default asset without context. " + defaultEmoteSlot.GUID.GUID + " - " + defaultEmoteSlot.Name + " - unlock source: " + defaultEmoteSlot.UnlockSourceFriendlyName + " - " + GetType().Name);
            }
            defaultEmoteDef.SetIsDefault(value: true);
            // A slot listed twice adds its def twice.
            defaultAssets.Add(defaultEmoteDef);
        }
        return defaultAssets;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetIndexOfAsset(GUIDUnion guid)
    {
        // Only the lobby's dance container uses unlock order; every other container takes the base
        // index.
        if (ReferenceEquals(this, LobbyResourceContainers.Instance.DanceContainer))
        {
            if (UnlockDataHandler.Instance.PlayerHasGuid(guid))
            {
                return UnlockDataHandler.Instance.GetDanceUnlockIndex(guid);
            }
            if (UnlockDataHandler.Instance.UnlockQueue.TryGetGUIDIndexInQueue(guid, out var index))
            {
                // Queued emotes come after PlayerContainer.GUID's index. Example: with that index
                // 5 and a queue of 3, a guid at queue position 1 gives 7, and a guid that is
                // neither owned nor queued gives 5 + 1 + 3 = 9.
                return UnlockDataHandler.Instance.GetDanceUnlockIndex(PlayerContainer.GUID) + 1 + index;
            }
            return UnlockDataHandler.Instance.GetDanceUnlockIndex(PlayerContainer.GUID) + 1 + UnlockDataHandler.Instance.UnlockQueue.entries.Count;
        }
        return base.GetIndexOfAsset(guid);
    }
}
