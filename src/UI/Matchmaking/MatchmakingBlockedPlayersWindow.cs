/*
 * Keeps the blocked-players panel in step with the player's stored local blocks. Entries are
 * cached in _entries by the id passed to AddEntry. Their elements are detached from or re-added to
 * the scroll view as the panel is hidden or shown, so SetDisplay(true) builds entries only for ids
 * not yet cached. Clicking an entry selects it and enables the unblock and profile buttons.
 * Unblocking goes through a confirmation prompt, then MatchmakingManager, and then removes the
 * entry, while unblocks made elsewhere arrive through OnBlockStateChanged.
 */
using System.Collections.Generic;
using SYSALIN.UI;
using FMODUnity;
using UnityEngine;
using UnityEngine.UIElements;


#nullable enable

namespace UI.Matchmaking
{
  public partial class MatchmakingBlockedPlayersWindow
  {
    public VisualElement _joinWindowRoot;
    public VisualElement _root;
    public VisualTreeAsset _entryPrefab;
    public ScrollView _blockedPlayersView;
    public Button _closeButton;
    public Button _unblockButton;
    public Button _profileButton;
    /// <summary>
    /// Keyed by PlayFab id. Entries stay here while Clear has their elements detached.
    /// </summary>
    public Dictionary<string, BlockedPlayerEntry> _entries;
    public BlockedPlayerEntry? _selectedPlayerEntry;

    /// <summary>
    /// Unlike Clear, this also empties _entries, so the next SetDisplay(true) rebuilds every entry
    /// from the stored blocks.
    /// </summary>
    public void Setup()
    {
      foreach (BlockedPlayerEntry _entry in _entries.Values)
      {
        _entry.Root.RemoveFromHierarchy();
      }
      _entries.Clear();
    }

    public void Clear()
    {
      foreach (BlockedPlayerEntry _entry in _entries.Values)
      {
        _entry.Root.RemoveFromHierarchy();
      }
    }

    public void Refresh()
    {
      foreach (BlockedPlayerEntry _entry in _entries.Values)
      {
        _blockedPlayersView.Add(_entry.Root);
      }
    }

    public void AddEntry(string playFabID, string displayName, PlatformAbstractionLayer.Platform platform, PlatformAbstractionLayer.UserID platformID, string timeStamp)
    {
      BlockedPlayerEntry entry;
      // A cached entry is reused with its element's children cleared. Otherwise a new element is
      // cloned from the prefab, and its b-p-item child becomes the root.
      if (_entries.TryGetValue(playFabID, out entry))
      {
        entry.Root.Clear();
      }
      else
      {
        entry = new BlockedPlayerEntry() { Root = _entryPrefab.Instantiate().Q("b-p-item") };
      }

      entry.DisplayName = displayName;
      entry.PlayFabID = playFabID;
      entry.Platform = platform;
      entry.PlatformID = platformID;

      entry.Root.Q<PlayerTooltipManipulator>().SetData(new PlayerTooltipData(displayName, timeStamp, platform.GetPlatformIconForCurrentLanguage()));

      _blockedPlayersView.Add(entry.Root);
      entry.Root.RegisterCallback<ClickEvent>(_ => OnEntrySelected(entry));

      _entries[playFabID] = entry;
    }

    public void UnblockButtonPressed()
    {
      if (_selectedPlayerEntry == null)
      {
        return;
      }
      BlockedPlayerEntry entry = _selectedPlayerEntry;

      string displayName = entry.DisplayName;

      // UnblockSelectedPlayer is passed as the confirm callback, and it checks the selection again
      // when it is called.
      UIBase.Confirm($"Are you sure you want to unblock...", displayName, "Yes", UnblockSelectedPlayer);
    }

    public void UnblockSelectedPlayer()
    {
      if (_selectedPlayerEntry == null)
      {
        return;
      }
      BlockedPlayerEntry entry = _selectedPlayerEntry;

      string playFabID = entry.PlayFabID;
      PlatformAbstractionLayer.Platform platform = entry.Platform;
      PlatformAbstractionLayer.UserID platformID = entry.PlatformID;

      MatchmakingManager.UnblockPlayer(playFabID, platform, platformID);

      _entries.Remove(playFabID);
      entry.Root.RemoveFromHierarchy();

      _selectedPlayerEntry = null;
    }

    public void OnBlockStateChanged(string playFabID, bool blocked)
    {
      // New blocks are not added here. Blocked players enter the list when SetDisplay(true) reads
      // the stored blocks.
      if (blocked)
      {
        return;
      }

      if (_entries.TryGetValue(playFabID, out BlockedPlayerEntry entry))
      {
        entry.Root.RemoveFromHierarchy();
        _entries.Remove(playFabID);
      }
    }

    public void OpenSelectedPlayerProfile()
    {
      if (_selectedPlayerEntry == null)
      {
        return;
      }
      BlockedPlayerEntry entry = _selectedPlayerEntry;
      _ = PlayerProfileWindow.ShowFor(entry.PlayFabID, true);
    }

    public void TogglePanel()
    {
      // Visibility is flipped first, so SetDisplay receives the new state: showing rebuilds the
      // list, and hiding detaches every entry.
      _joinWindowRoot.visible = !_joinWindowRoot.visible;
      SetDisplay(_joinWindowRoot.visible);
    }

    public void OnEntrySelected(BlockedPlayerEntry entry)
    {
      if (_selectedPlayerEntry != null)
      {
        _selectedPlayerEntry.Root.RemoveFromClassList("selected");
      }

      _selectedPlayerEntry = entry;
      _selectedPlayerEntry.Root.AddToClassList("selected");
      _unblockButton.SetEnabled(true);
      _profileButton.SetEnabled(true);
    }

    public void SetDisplay(bool display)
    {
      if (display)
      {
        Clear();
        //foreach blocked player (and not currently in the list)
        foreach (string DisplayNameKey in NetworkController.PlayerData.Social.LocalBlocks.GetStoredBlockedDisplayNames.Keys)
        {
          if (!_entries.ContainsKey(DisplayNameKey))
          {
            AddEntry(
              DisplayNameKey, NetworkController.PlayerData.Social.LocalBlocks.GetStoredBlockedDisplayNames[DisplayNameKey],
              NetworkController.PlayerData.Social.LocalBlocks.GetStoredBlockedPlatforms[DisplayNameKey],
              NetworkController.PlayerData.Social.LocalBlocks.GetStoredBlockedPlatformIds[DisplayNameKey],
              NetworkController.PlayerData.Social.LocalBlocks.GetStoredBlockedTimestamps[DisplayNameKey]
              );
          }
        }

        // Refresh re-adds every cached entry, including the ones Clear detached above that were
        // skipped here because they were already cached.
        Refresh();
      }
      else
      {
        Clear();
      }
    }

    public class BlockedPlayerEntry
    {
      public VisualElement Root;
      public string DisplayName;
      public string PlayFabID;
      public PlatformAbstractionLayer.Platform Platform;
      public PlatformAbstractionLayer.UserID PlatformID;
    }
  }
}
