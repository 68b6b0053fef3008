/*
 * Carries microphone mute state through Photon player custom properties. The local client writes
 * its flag under MICROPHONE_MUTE_PROPERTY, any client can read a player's flag by voice cloud ID,
 * and incoming property changes are forwarded as OnMicrophoneMuteChanged(cloudID, muted). Players
 * are matched by the UNITY_CLOUD_ID property that VoipBoostrap sets on joining a room.
 */
using ExitGames.Client.Photon;
using Opsive.Shared.Events;
using Photon.Pun;
using Photon.Realtime;
using System;

public partial class VivoxPhotonApplier : IInRoomCallbacks, IDisposable
{
    public const string MICROPHONE_MUTE_PROPERTY = "VOIP_MICROPHONE_MUTE_STATE";
    public event Action<string ,bool> OnMicrophoneMuteChanged;
    
    public void SetLocalMicrophoneMute(bool state)
    {
        if(PhotonNetwork.InRoom && PhotonNetwork.LocalPlayer != null && PhotonNetwork.PlayerList != null
           && PhotonNetwork.PlayerList.Length > 0)
        {
            // The whole local table is passed to SetCustomProperties, not only the mute key, so
            // the stored cloud ID is sent along with the flag and OnPlayerPropertiesUpdate sees
            // both keys together.
            PhotonNetwork.LocalPlayer.CustomProperties[MICROPHONE_MUTE_PROPERTY] = state;
            PhotonNetwork.LocalPlayer.SetCustomProperties(PhotonNetwork.LocalPlayer.CustomProperties);
            Opsive.Shared.Events.EventHandler.ExecuteEvent(PhotonNetwork.LocalPlayer,EventNames.ACTOR_MUTE, state);
        }
    }
    
    public bool GetMicrophoneMuteState(string cloudID)
    {
        if (PhotonNetwork.InRoom && PhotonNetwork.PlayerList != null
            && PhotonNetwork.PlayerList.Length > 0)
        {
            for (int i = 0; i < PhotonNetwork.PlayerList.Length; i++)
            {
                // The first player with a matching cloud ID and a mute flag decides the result; a
                // match without the flag lets the scan go on. Finding no match, or not being in a
                // room, gives false.
                if (PhotonNetwork.PlayerList[i].CustomProperties.TryGetValue(CloneStarConstants.UNITY_CLOUD_ID, out var value))
                {
                    if ((string)value == cloudID)
                    {
                        if (PhotonNetwork.PlayerList[i].CustomProperties.TryGetValue(MICROPHONE_MUTE_PROPERTY, out value))
                        {
                            return ((bool)value);
                        }
                    }
                }
            }
        }

        return false;
    }
    
    public void OnPlayerEnteredRoom(Player newPlayer)
    {
        
    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {
        
    }

    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
       
    }
    

    public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {
        // This fires only when one change carries both keys; a change that holds just the mute
        // flag raises nothing.
        if (changedProps.TryGetValue(CloneStarConstants.UNITY_CLOUD_ID, out var value)
            && changedProps.TryGetValue(MICROPHONE_MUTE_PROPERTY, out var mute))
        {
           OnMicrophoneMuteChanged?.Invoke((string)value, (bool)mute);
        }
    }

    public void OnMasterClientSwitched(Player newMasterClient)
    {
        
    }

    public void Dispose()
    {
        
    }
}
