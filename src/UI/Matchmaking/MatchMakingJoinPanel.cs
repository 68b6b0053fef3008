/*
 * Drives the matchmaking join screen. ButtonSetup wires the quick join, refresh, join-with-code
 * and blocked-list buttons. Picking a room or entering a code ends in a login request raised
 * through NetworkController.OnLoginRequest. The room list is rebuilt from
 * MatchmakingManager.CurrentMatches, either after a one-second debounce on activation or refresh,
 * or at once when the block list changes. A nested RoomActionsMenu keeps the room it was opened
 * for and runs join, profile, report and block actions on that room's host until it is closed.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client;
using FMODUnity;
using PlayFab.ClientModels;
using Unity.Collections;
using ExitGames.Client.Photon;
using UI.HUD;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.UIElements;


#nullable enable

namespace UI.Matchmaking
{
  public partial class MatchMakingJoinPanel
  {
    public MatchmakingList MatchList;
    public MatchmakingBlockedPlayersWindow BlockedPlayersWindow;
    public VisualElement _root;
    public VisualElement _joinPanelRoot;
    public Button _joinButton;
    public Button _quickJoinButton;
    public Button _refreshButton;
    public Button _joinWithCodeButton;
    public Button _showBlockedPlayersButton;
    public RegionDropdown _regionSelection;
    public bool _isActive;
    /// <summary>
    /// Holds the code last typed into the join-with-code prompt. It is also the prompt's starting
    /// text, and JoinRequested sends it.
    /// </summary>
    public string? _lastCode;
    public RoomActionsMenu roomActionsMenu;

    public void SetActive(bool active)
    {
      _isActive = active;

      if (active)
      {
        RefreshMatchList();
      }
    }

    public void RoomSelected(MatchmakingRoom room)
    {
      // If the room's region code is non-empty and parses to a region other than the pending one,
      // the matchmaker switches to that region before the join request is sent.
      if (MatchmakingManager.PendingRegion != FusionRegionExtensions.Parse(room.Roomdata.Server_Region_ShortCode)
        && room.Roomdata.Server_Region_ShortCode != "")
      {
        MatchmakingManager.SwitchRegion(FusionRegionExtensions.Parse(room.Roomdata.Server_Region_ShortCode));
      }
      JoinRoom(room);
    }

    public void OpenActionsMenu(MatchmakingRoom room, VisualElement ve)
    {
      roomActionsMenu.OpenMenu(room, ve);
    }

    public void CloseActionsMenu()
    {
      roomActionsMenu.CloseMenu();
    }

    public void UpdateRooms()
    {
      MatchList.ClearMatches();

      // ClearMatches relists the matchmaker's rooms, which CurrentMatches is made from, so the
      // list shows whatever they hold at this moment.
      MatchmakingManager.ListMatches();
      foreach (MatchmakingRoom room in MatchmakingManager.CurrentMatches.Values)
      {
        MatchList.AddMatch(room);
      }
    }

    public void ButtonSetup()
    {
      // Each call builds a fresh RoomActionsMenu, so OpenActionsMenu and CloseActionsMenu act on
      // the menu from the most recent setup.
      roomActionsMenu = new RoomActionsMenu();
      UIHelpers.SetButtonCallback(_quickJoinButton, QuickJoinRequested, UISounds.JoinButton);
      UIHelpers.SetButtonCallback(_refreshButton, RefreshMatchList, UISounds.RefreshButton);
      UIHelpers.SetButtonCallback(_joinWithCodeButton, OnJoinWithCodePressed, UISounds.JoinWithCodeButton);
      UIHelpers.SetButtonCallback(_showBlockedPlayersButton, OnShowBlockedPlayersPressed, UISounds.BlockedListButton);
    }

    #region EventCallbacks

    public void OnBlockListUpdated(string playFabID, bool blocked)
    {
      // The blocked-players window is updated first, then the room list is rebuilt at once rather
      // than through the debounced RefreshMatchList.
      BlockedPlayersWindow.OnBlockStateChanged(playFabID, blocked);
      UpdateRooms();
    }
    public void OnUpdate()
    {
      MatchList.OnUpdate();
    }

    public void RefreshMatchList()
    {
      // UpdateRooms is handed to TimerHelpers.DebounceTime with a one-second callback delay under
      // the MatchmakingRoomsUpdate key. The returned task is discarded, so this call does not wait
      // for it.
      _ = TimerHelpers.DebounceTime(UpdateRooms, material: TimerHelpers.DebounceMaterial.MatchmakingRoomsUpdate, callbackDelay: TimeSpan.FromSeconds(1));
    }

    public void JoinRequested()
    {
      // The dropdown's region is applied only when one is chosen; otherwise the matchmaker's
      // region is left unchanged.
      if (_regionSelection.CurrentRegion != string.Empty)
      {
        MatchmakingManager.SetRegion(FusionRegionExtensions.Parse(_regionSelection.value));
      }

      NetEventArgs_GameCode
        data = new(_lastCode!, ""); // Should be safe since the delegate should set _lastCode before we call this. If not, break
      NetworkController.OnLoginRequest.Invoke(data);
    }

    public void JoinRoom(MatchmakingRoom room)
    {
      // A room picked from the list is joined by its server name in a NetEventArgs_MMCode, while
      // JoinRequested sends a NetEventArgs_GameCode.
      NetEventArgs_MMCode data = new(room.Roomdata.Server_Name, "");
      NetworkController.OnLoginRequest.Invoke(data);
    }

    public void QuickJoinRequested()
    {
      MatchmakingManager.QuickJoinMatch();
    }

    public void OnJoinWithCodePressed()
    {
      // JoinRequested reads _lastCode, so the code typed in the field is written there first.
      UIBase.TextField(_lastCode!, "Join Room", "Join", code =>
      {
        _lastCode = code;
        JoinRequested();
      });
    }

    public void OnShowBlockedPlayersPressed()
    {
      BlockedPlayersWindow.TogglePanel();
    }

    public void OnDestroy()
    {
    }
    #endregion
    /// <summary>
    /// Context menu for one room entry. OpenMenu stores the room, and the action methods act on it
    /// until CloseMenu clears it.
    /// </summary>
    public class RoomActionsMenu
    {
      public VisualElement _root;
      public VisualElement _dropdown;

      public Button _joinButton;
      public Button _profileButton;
      public Button _reportButton;
      public Button _blockButton;
      public MatchmakingRoom? _roomData;
      public MatchMakingJoinPanel? _joinPanel;
      public NavigatorVE _roomActionsMenuNav;
      public bool _open;

      public void OpenMenu(MatchmakingRoom room, VisualElement ve)
      {
        // Rooms already in game show the extra dropdown and disable the join button; other rooms
        // hide the dropdown and allow joining.
        if (room.Roomdata.RoomStatus == RoomStatus.IN_GAME)
        {
          _dropdown.RemoveFromClassList("hide");
          _joinButton.SetEnabled(false);
        }
        else
        {
          _dropdown.AddToClassList("hide");
          _joinButton.SetEnabled(true);
        }
        // The menu is placed at the entry's world position, just below it: an entry at x 100, y 40
        // with a resolved height of 30 puts the menu at left 100, top 70.
        _root.style.left = ve.worldTransform.GetPosition().x;
        _root.style.top = ve.worldTransform.GetPosition().y + ve.resolvedStyle.height;

        _roomActionsMenuNav.GotNavigation?.Invoke();

        _roomData = room;
        _open = true;
      }

      public void CloseMenu()
      {
        // Closing twice is harmless, because LostNavigation is raised only for a menu that is
        // open.
        if (!_open)
        {
          return;
        }
        _roomActionsMenuNav.LostNavigation?.Invoke();

        _roomData = null;
        _open = false;
      }

      public void CloseViaCancel(InputAction.CallbackContext callbackContext)
      {
        // if we didn't get navigation, then we shouldn't close anything
        _roomActionsMenuNav.PressCancel(callbackContext);
        if (_roomActionsMenuNav.GotNavigation == null)
        {
          return;
        }

        CloseMenu();
      }

      public void JoinRoom()
      {
        // Each action does nothing unless OpenMenu has stored a room, and JoinRoom also needs a
        // join panel to be assigned.
        if (_roomData == null)
        {
          return;
        }

        _joinPanel?.JoinRoom(_roomData);
      }

      public void OpenProfile()
      {
        if (_roomData == null)
        {
          return;
        }

        _ = PlayerProfileWindow.ShowFor(_roomData.HostPlayFabID, true);
      }

      public void Report()
      {
        if (_roomData == null)
        {
          return;
        }

        string playFabID = _roomData.HostPlayFabID;
        PlayerProfileWindow.ShowReportPlayerPrompt(playFabID, playFabID, _roomData.Platform,
          _roomData.HostPlatformID);
      }

      public void Block()
      {
        if (_roomData == null)
        {
          return;
        }

        string playFabID = _roomData.HostPlayFabID;
        // CloseMenu is passed to the block prompt as a callback, leaving the closing of the menu
        // to the prompt.
        PlayerProfileWindow.ShowBlockPlayerPrompt(playFabID, playFabID, _roomData.Platform,
          _roomData.HostPlatformID, CloseMenu);
      }
    }
  }
}
