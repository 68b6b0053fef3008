/*
 * Drives the matchmaking room list. ListSetup finds the labels and filter toggles, maps each sort
 * button to a comparison, and creates a single-select RollingScrollView whose item callback opens
 * or selects a room. RoomsUpdated turns MatchMaker's room data into MatchmakingRoom entries with
 * an action each and counts the matchmakable ones. It then applies the hub and rank filters,
 * sorts, hands the list to the scroll view and requests the next room list. OnUpdate carries out
 * deferred quick joins and keeps the availability label current.
 */
using System.Collections.Generic;
using Client;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using static Singleton;
namespace UI.Matchmaking
{
    public partial class MatchmakingList
    {
        public Dictionary<SortButtonVE, System.Comparison<MatchmakingRoom>> SortingFunctions;
        public System.Action<MatchmakingRoom> OnRoomSelected;
        public System.Action<MatchmakingRoom, VisualElement> OnRoomOpened;
        public int localRoomCount;
        public List<SortButtonVE> sorts;
        public RollingScrollView<MatchmakingRoom> scrollList;
        public Label selectedRegionLabel;
        public Label roomsLabel;
        public Label availableRoomsLabel;
        public System.Comparison<MatchmakingRoom> activeSort;
        public Toggle inHubToggle;
        public Toggle similarRank;
        public Toggle enableCrossplay;
        public SortButtonVE.ESortState activeSortState;
        public bool PopUpNextUpdate;
        public void ListSetup(VisualElement root, VisualTreeAsset entryPrefab)
        {
            selectedRegionLabel = root.Q<Label>("matchmaking-region-icon");
            roomsLabel = root.Q<Label>("matchmaking-list__rooms");
            availableRoomsLabel = root.Q<Label>("matchmaking__available-rooms");
            SetupSorting(root);
            inHubToggle = root.Q<Toggle>("only-rooms-in-hub");
            similarRank = root.Q<Toggle>("hide-rank-toggle");
            // Hub filter and crossplay start on without raising change events.
            inHubToggle.SetValueWithoutNotify(true);
            inHubToggle.RegisterValueChangedCallback(FilterToggleChanged);
            similarRank.RegisterValueChangedCallback(FilterToggleChanged);
            enableCrossplay = root.Q<Toggle>("PC-only");
            enableCrossplay.SetValueWithoutNotify(true);
            enableCrossplay.RegisterValueChangedCallback(FilterToggleChanged);
            availableRoomsLabel.visible = false;
            ButtonVE quickJoinButton = root.Q<ButtonVE>("list-ui__quick-join");
            // With rooms listed, quick join is deferred to OnUpdate, which joins the selected or
            // first room; with none it calls MatchMaker.QuickJoin. scrollList is created further
            // down but is only read on click.
            quickJoinButton.OnClicked = (System.Action)System.Delegate.Combine(quickJoinButton.OnClicked, new System.Action(delegate
            {
                if (scrollList.SortableData.Count > 0)
                {
                    PopUpNextUpdate = true;
                }
                else
                {
                    MatchMaker.QuickJoin();
                }
            }));

            localRoomCount = MatchMaker.MyLocalRoomCount();
            scrollList = new RollingScrollView<MatchmakingRoom> { Ve = root.Q<RollingScrollViewVE>("room-scroll-view") };
            scrollList.SelectionType = SelectionType.Single;
            // The callback is chosen here: if OnRoomOpened is already set, choosing a room calls
            // it; otherwise OnRoomSelected is invoked, read at call time so it may be assigned
            // later.
            scrollList.Init(entryPrefab, OnRoomOpened == null ? ((System.Action<MatchmakingRoom, VisualElement>)delegate (MatchmakingRoom room, VisualElement ve)
              {
                  OnRoomSelected?.Invoke(room);
              }) : delegate (MatchmakingRoom room, VisualElement ve)
              {
                  OnRoomOpened(room, ve);
              });
            activeSortState = SortButtonVE.ESortState.None;
            // Rooms order by ascending RoomId until a sort button is clicked.
            activeSort = (a, b) => a.RoomId.CompareTo(b.RoomId);
        }
        public void SetupSorting(VisualElement root)
        {
            sorts = root.Query<SortButtonVE>().ToList();
            // Each button named here must exist under root, and every SortButtonVE there must be
            // one of them, since SortChanged looks the clicked button up in this dictionary. The
            // region sort uses MatchMaker.NetworkPerfPrefGreen and compares region icon texture
            // names only when that returns 0.
            SortingFunctions = new Dictionary<SortButtonVE, System.Comparison<MatchmakingRoom>>
      {
        {
          root.Q<SortButtonVE>("region-button"),
          (MatchmakingRoom a, MatchmakingRoom b) => MatchMaker.NetworkPerfPrefGreen(a, b) == 0 ? a.RegionIcon.texture.name.CompareTo(b.RegionIcon.texture.name) : MatchMaker.NetworkPerfPrefGreen(a, b)
        },
        {
          root.Q<SortButtonVE>("name-button"),
          SortByName
        },
        {
          root.Q<SortButtonVE>("privacy-button"),
          SortByPrivacyOrFull
        },
        {
          root.Q<SortButtonVE>("status-button"),
          SortByStatus
        },
        {
          root.Q<SortButtonVE>("players-button"),
          SortByPlayers
        },
        {
          root.Q<SortButtonVE>("rank-button"),
          SortByRank
        },
        {
          root.Q<SortButtonVE>("ship-type-button"),
          SortByShip
        },
        {
          root.Q<SortButtonVE>("system-button"),
          SortBySystem
        }
      };
            foreach (SortButtonVE sort in sorts)
            {
                // foreach gives each iteration its own sort variable, so every handler passes its
                // own button.
                sort.RegisterCallback<ClickEvent>(_ => SortChanged(sort));
            }
        }
        public void FilterToggleChanged(ChangeEvent<bool> evt)
        {
            // Forces MatchMaker to refresh, then rebuilds the list at once from MatchMaker's
            // current room data.
            MatchMaker.ForceRefreshOfRooms();
            RoomsUpdated();
        }
        public void SortChanged(SortButtonVE ve)
        {
            for (int i = 0; i < sorts.Count; i++)
            {
                sorts[i].currentState = SortButtonVE.ESortState.None;
            }
            // Every button was just reset to None, so ve.currentState is None here: when
            // activeSortState is None too, ve steps once and activeSortState takes that value
            // modulo 3; otherwise activeSortState goes back to None. Repeated clicks therefore
            // alternate between those two states, while activeSort is the same comparison either
            // way.
            activeSortState = ((activeSortState == ve.currentState) ? ((SortButtonVE.ESortState)((int)++ve.currentState % 3)) : (activeSortState = ve.currentState));
            activeSort = SortingFunctions[ve];
            RoomsUpdated();
        }
        public void OnUpdate()
        {
            // Carries out a quick join deferred from the click: the selected room, or the first
            // listed one, is joined only when its server region equals the current region and its
            // PeakPing is at most 0.2.
            if (PopUpNextUpdate)
            {
                PopUpNextUpdate = false;
                MatchmakingRoom matchmakingRoom = scrollList.SelectedItem;
                if (matchmakingRoom == null && scrollList.SortableData.Count > 0)
                {
                    matchmakingRoom = scrollList.SortableData[0];
                }

                if (!(matchmakingRoom.ServerRegion != MatchMaker.CurrentRegion.Code) && !(matchmakingRoom.PeakPing > 0.2))
                {
                    MatchMaker.JoinRoom(matchmakingRoom.RoomId);
                }
            }

            // Visible only while MatchMaker reports populated regions; dev clients then see status
            // text where N turns red when new rooms can't be created and List turns red when the
            // label is hidden.
            availableRoomsLabel.visible = MatchMaker.PopulatedRegions != null && MatchMaker.PopulatedRegions.Length != 0;
            if (Client.Game.Instance.ClientIsDev)
            {
                string newRoomsStatus;
                if (MatchMaker.CanCreateNewRooms)
                {
                    newRoomsStatus = "N";
                }
                else
                {
                    newRoomsStatus = "<color=red>N</color>";
                    availableRoomsLabel.visible = false;
                }

                string listStatus = (availableRoomsLabel.visible ? "List" : "<color=red>List</color>");
                availableRoomsLabel.text = newRoomsStatus + listStatus;
            }
            else if (!MatchMaker.CanCreateNewRooms)
            {
                // Non-dev clients that can't create rooms also clear AvailableListItemVE's cached
                // token.
                AvailableListItemVE.CachedToken = null;
                availableRoomsLabel.visible = false;
            }
        }
        public void OnActiveChanged(bool isActive)
        {
            scrollList.SetScrollActive(isActive);
            // Re-applies the first sort button, which flips the sort state as a click would and
            // rebuilds the list.
            SortChanged(sorts[0]);
        }
        public void RoomsUpdated()
        {
            // Later checks win: closed or full rooms become Spectate, a lowest rank above the
            // local player's total rank gives NoRank, and reservation join types, rooms already in
            // ItemsAdded, rooms whose last player left through an error and RoomPurpose 1 give
            // Locked. A full room with too high a rank ends NoRank; the same room already in
            // ItemsAdded ends Locked.
            List<MatchmakingRoom> rooms = MatchMaker.matchmakingRooms.ConvertToSerializable(delegate (OpponentRoomInfo ori)
            {
                MatchmakingRoom.EActionType eActionType = MatchmakingRoom.EActionType.Join;
                if (!ori.IsOpen)
                {
                    eActionType = MatchmakingRoom.EActionType.Spectate;
                }

                if (ori.Players == ori.MaxPlayers)
                {
                    eActionType = MatchmakingRoom.EActionType.Spectate;
                }

                if (ori.JoinType == JoinType.ReservationOnly || ori.JoinType == JoinType.ReservationRankRestricted)
                {
                    eActionType = MatchmakingRoom.EActionType.Locked;
                }

                if (ori.LowestRank > Gameplay.CGPlayer.Local.TotalRank)
                {
                    eActionType = MatchmakingRoom.EActionType.NoRank;
                }

                if (scrollList.ItemsAdded.Contains(new MatchmakingRoom(ori.RoomUid)))
                {
                    eActionType = MatchmakingRoom.EActionType.Locked;
                }

                if (ori.LastPlayerLeftBecauseOfError)
                {
                    eActionType = MatchmakingRoom.EActionType.Locked;
                }


                if (ori.RoomPurpose == 1)
                {
                    eActionType = MatchmakingRoom.EActionType.Locked;
                }

                // Rooms are kept for dev clients, players allowed to join rooms, or hosts whose
                // testing class is the string "false"; other rooms become null entries, which the
                // counting and hub loops skip.
                return Client.Game.Instance.ClientIsDev || Gameplay.CGPlayer.Local.HasPermissionToJoinRooms || ori.HostClasses.testing == "false" ? new MatchmakingRoom
                {
                    CurrentPlayers = (int)ori.Players,
                    MaxPlayers = (int)ori.MaxPlayers,
                    InHub = ori.SystemUid.Derived == 7,
                    IsPrivate = ori.JoinType == JoinType.FriendsOnly,
                    RoomId = ori.RoomUid,
                    RoomName = ori.RoomUid,
                    HighestRank = ori.HighestRank,
                    LowestRank = ori.LowestRank,
                    SystemUid = ori.SystemUid,
                    RegionName = $"Location:\n{Client.Game.RegionManager.GetClusterNameProper(MatchMaker.ServerClusterRegion)} {ori.ServerRegionCode}",
                    ServerRegion = ori.ServerRegionCode,
                    // Where the game sets no icon for the region, a blank placeholder whose texture is
                    // named by the region's code (the region sort compares those names).
                    RegionIcon = Client.Game.Instance.Visuals.RegionIcons.Find(icon => icon.name == ori.ServerRegionCode)
                        ?? Sprite.Create(new Texture2D(0, 0) { name = ori.ServerRegionCode }, default, Vector2.zero),
                    ClusterRegion = MatchMaker.ServerClusterRegion,
                    ClusterPingTime = MatchMaker.PingTimes,
                    Action = eActionType
                } : null;
            });
            int matchmakableCount = 0;
            foreach (MatchmakingRoom item in rooms)
            {
                // Matchmakable means non-null, not spectate, not NoRank and ClusterPingTime at
                // most 0.25; it is counted before the filters below, so filtered rooms still
                // count.
                if (item != null && !item.IsSpectate && item.Action != MatchmakingRoom.EActionType.NoRank && !(item.ClusterPingTime > 0.25))
                {
                    matchmakableCount++;
                }
            }

            int removedInHubCount = 0;
            if (inHubToggle.value)
            {
                // After RemoveAt, i steps back so the element moved into slot i is checked too.
                for (int i = 0; i < rooms.Count; i++)
                {
                    if (rooms[i] != null && rooms[i].SystemUid.Derived == 7 && rooms[i].IsSpectate)
                    {
                        rooms.RemoveAt(i);
                        removedInHubCount++;
                        i--;
                    }
                }
            }

            // Orders by name, then by action; List.Sort is unstable, so names within one action
            // may not stay ordered, and the activeSort pass below reorders everything when set.
            rooms.Sort((MatchmakingRoom a, MatchmakingRoom b) => SortByName(a, b));
            rooms.Sort((MatchmakingRoom a, MatchmakingRoom b) => a.Action.CompareTo(b.Action));
            if (similarRank.value)
            {
                for (int i = 0; i < rooms.Count; i++)
                {
                    if (!Client.Game.Instance.ClientIsDev && !Gameplay.CGPlayer.Local.HasPermissionToJoinRooms)
                    {
                        if (i + 3 < rooms.Count)
                        {
                            rooms.RemoveAt(i + 3);
                        }

                        if (i < rooms.Count)
                        {
                            rooms.RemoveAt(i);
                        }

                        if (i - 3 >= 0)
                        {
                            rooms.RemoveAt(i - 3);
                        }

                        i = 0;
                    }
                    else if (i + 10 < rooms.Count)
                    {
                        rooms.RemoveAt(i + 10);
                    }
                }
            }

            if (activeSort != null)
            {
                rooms.Sort(activeSort);
            }

            // With 3 rooms this reads "(3 Matchmakable Rooms)"; only a count of 1 uses "Room".
            roomsLabel.text = $"({matchmakableCount} Matchmakable {((matchmakableCount == 1) ? "Room" : "Rooms")})";
            selectedRegionLabel.text = MatchMaker.CurrentRegion.Code;
            scrollList.SetupCount(rooms);
            // The selection is reset to none only while the cursor is unlocked.
            if (!CursorLock.IsLocked)
            {
                scrollList.SetSelected(-1);
            }

            // Every rebuild ends by requesting a fresh room list from MatchMaker.
            MatchMaker.RequestListOfRooms();
        }

        public MatchmakingRoom GetSelectedRoom()
        {
            return scrollList.SelectedItem;
        }

        public int SortByName(MatchmakingRoom a, MatchmakingRoom b)
        {
            return a.RoomName.CompareTo(b.RoomName);
        }

        public int SortByPrivacyOrFull(MatchmakingRoom a, MatchmakingRoom b)
        {
            if (!a.IsPrivate && !a.IsFull)
            {
                return 1;
            }

            if (!b.IsPrivate && !b.IsFull)
            {
                return 1;
            }

            return 0;
        }

        public int SortByPlayers(MatchmakingRoom a, MatchmakingRoom b)
        {
            return a.CurrentPlayers.CompareTo(b.CurrentPlayers);
        }

        public int SortByRank(MatchmakingRoom a, MatchmakingRoom b)
        {
            return a.HighestRank.CompareTo(b.HighestRank);
        }

        public int SortByShip(MatchmakingRoom a, MatchmakingRoom b)
        {
            return (!MatchMaker.CanCreateNewRooms || a.RegionName != MatchMaker.GetCurrentRegionName()) ? 1 : int.MinValue;
        }

        public int SortByStatus(MatchmakingRoom a, MatchmakingRoom b)
        {
            return a.Action.CompareTo(b.Action);
        }

        /// <summary>
        /// Tied to the system button, but orders by ascending ClusterPingTime.
        /// </summary>
        public int SortBySystem(MatchmakingRoom a, MatchmakingRoom b)
        {
            return a.ClusterPingTime.CompareTo(b.ClusterPingTime);
        }
    }
}
