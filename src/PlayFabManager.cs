using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using SYSALIN.Game.Player;
using SYSALIN.Profile;
using UnityEngine;

/// <summary>
/// The menus' side of PlayFab: signs the player in, takes their level and XP into the local
/// session, and asks for the player's quests.
/// </summary>
public class PlayFabManager
{
    public static PlayFabManager Instance { get; } = new PlayFabManager();

    /// <summary>
    /// The quest entries of the player's data by quest type, as last received.
    /// </summary>
    public static readonly Dictionary<Gameplay.Quests.QuestType, string> Quests = new Dictionary<Gameplay.Quests.QuestType, string>();

    /// <summary>
    /// Signs the player in and loads their profile (once; later calls keep them), fills the local
    /// session's progress, level and XP from the profile, then calls onLoggedIn.
    /// </summary>
    public void PlayFabLogin(Action onLoggedIn)
    {
        PlayerManager.SessionRecord session = PlayerManager.LocalSessionInfo;
        if (!PlayFabPlayerManager.IsLoggedIn)
        {
            session.ServerProgress.Progress = PlayerServerProcessCore.PLAYER_PROCESS.LOADING_PLAYERFAB;
            PlayFabPlayerManager.Login(false);
        }

        session.ServerProgress.Progress = PlayerServerProcessCore.PLAYER_PROCESS.COMPLETE;
        if (PlayerManager.GetActivePlayerProfile() is PlayerProfileData profile)
        {
            session.PlayerExp = (int)profile.Xp;
            session.PlayerLevel = profile.Rank + 1;
        }

        onLoggedIn?.Invoke();
    }

    /// <summary>
    /// Reads the player's quests of the type from their PlayFab data (key "Quests_Type").
    /// </summary>
    public static void GetQuests(Gameplay.Quests.QuestType type)
    {
        string key = "Quests_" + type;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { key } },
            result =>
            {
                if (result.Data != null && result.Data.TryGetValue(key, out UserDataRecord record))
                    Quests[type] = record.Value;
            },
            error => Debug.LogWarning(error.GenerateErrorReport()));
    }
}
