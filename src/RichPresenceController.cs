using UnityEngine;
using PlayFab.ClientModels;
using PlayFab;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Network;


#if !DISABLESTEAMWORKS
using Steamworks;
#endif

public class RichPresenceController : MonoBehaviour
{
    public AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();

    public void OnEnable()
    {
        RefreshGroupStatus();
    }
    public void OnDisable()
    {
        listeners.DisconnectListeners();
    }
    public void OnStateChanged(IState oldstate, IState newstate)
    {
        RefreshGroupStatus();
    }
    public void OnSectorEntered(GameSessionSector sessionSector)
    {
        RefreshGroupStatus();
        
    }
    public void OnGameSessionStart()
    {
        RefreshGroupStatus();
    }
    public void RefreshGroupStatus()
    {
        bool ssValid = PALCore.SteamService.Valid;
        bool ssConn = ssValid && PALCore.SteamService.IsConnected;

        if (ssValid && ssConn == false)
        {
            PALCore.SteamService.ReConnect();
            Debug.Log("TRYING TO RECONNECT");
        }

        if (ssConn == false) return;

        int count = 0;
        if (RoomPlayersTracker._instance)
        {
            count = RoomPlayersTracker._instance.Players.Count;
        } 


        if (count <= 1 || RoomManager2.Instance.Ref.networkState == NetworkState.Offline)
        {
            SteamFriends.SetRichPresence("steam_display_basic", "#CloseCombatStatus");
            SteamFriends.SetRichPresence("connect", this.gameObject.name + "--CloseCombat-NULL-NULL");
            return;
        }
        UserProfile userProfile = PlayFabDataStore.LocalPlayer;

        string rank = userProfile != null && userProfile.RankAvailableTokens.IsValid ? "#CurrentRankStatus" : "#CloseCombatLobbyStatus";
        SteamFriends.SetRichPresence("steam_display_basic", rank);
    }

    public void OnPlayerListUpdated()
    {
        RefreshGroupStatus();
    }
}
