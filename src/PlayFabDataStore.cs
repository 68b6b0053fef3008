using System;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// PlayFab data the room needs about its players: the public profile of a Photon player, whose
/// user id is their PlayFab id.
/// </summary>
public static class PlayFabDataStore
{
    /// <summary>
    /// The signed-in player's profile; null until it has been read.
    /// </summary>
    public static UserProfile LocalPlayer { get; set; }

    public static void GetPublicProfile(Photon.Realtime.Player player, Action<PlayerProfileModel> onProfile)
    {
        if (player == null || string.IsNullOrEmpty(player.UserId))
            return;
        PlayFabClientAPI.GetPlayerProfile(
            new GetPlayerProfileRequest
            {
                PlayFabId = player.UserId,
                ProfileConstraints = new PlayerProfileViewConstraints { ShowDisplayName = true }
            },
            result => onProfile?.Invoke(result.PlayerProfile),
            error => UnityEngine.Debug.LogWarning("Public profile of " + player.UserId + " not found: " + error?.ErrorMessage));
    }
}
