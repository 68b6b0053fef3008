using System.Collections.Generic;
using UI;
using UI.Matchmaking;
using UnityEngine;
using UnityEngine.UIElements;
using Xunit;

/// <summary>
/// Ui-code-client-root job 4, browse and join a session: the join panel lists the rooms the lobby
/// reports, the selection moves through them, and picking one raises the join request.
/// </summary>
[Collection("Engine")]
public class JoinPanelRoomPickTests
{
    /// <summary>
    /// The panel's list (set up by Init from the panel's document) shows the lobby's rooms, one
    /// without an id among them (the list's RoomsUpdated lists it, as the first commit does);
    /// moving the selection on three times and picking it raises NetworkController.OnLoginRequest
    /// for the third room by its server name.
    /// </summary>
    [Fact]
    public void PickingTheSelectedListedRoomRaisesTheJoinRequestForIt()
    {
        Engine.Reset();
        new GameObject("Game").AddComponent<Client.Game>();
        var root = VisualTreeAsset.Load("src/UI/Matchmaking/MatchMakingJoinPanel.uxml").CloneTree();
        var panel = new MatchMakingJoinPanel(root) { entryPrefab = ScriptableObject.CreateInstance<VisualTreeAsset>() };
        panel.Init();

        var lobbyRooms = new List<OpponentRoomInfo>(MatchMaker.matchmakingRooms);
        var loginRequest = NetworkController.OnLoginRequest;
        var requests = new List<NetEventArgs>();
        NetworkController.OnLoginRequest = requests.Add;
        try
        {
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.Add(new OpponentRoomInfo { RoomUid = "alpha", Players = 2, MaxPlayers = 4, IsOpen = true });
            MatchMaker.matchmakingRooms.Add(new OpponentRoomInfo { RoomUid = "", Players = 1, MaxPlayers = 4, IsOpen = true });
            MatchMaker.matchmakingRooms.Add(new OpponentRoomInfo { RoomUid = "bravo", Players = 3, MaxPlayers = 4, IsOpen = true });

            panel.UpdateRooms();
            Assert.Equal(new[] { "", "alpha", "bravo" }, panel.MatchList.scrollList.SortableData.ConvertAll(room => room.RoomId));

            panel.OnNext(default);
            panel.OnNext(default);
            panel.OnNext(default);
            panel.RoomSelected(panel.MatchList.GetSelectedRoom());

            var request = Assert.IsType<NetEventArgs_MMCode>(Assert.Single(requests));
            Assert.Equal("bravo", request.RoomName);
        }
        finally
        {
            NetworkController.OnLoginRequest = loginRequest;
            MatchMaker.matchmakingRooms.Clear();
            MatchMaker.matchmakingRooms.AddRange(lobbyRooms);
        }
    }
}
