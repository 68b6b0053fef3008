/*
 * Keeps the last game results and a profile snapshot taken before a mission in static fields,
 * reached through a lazily created instance.
 */
using SYSALIN.Profile;
using SYSALIN.Client;
using SYSALIN.Game.Player;
using PlayFab;
using UnityEngine;

/// <summary>
/// Preserves the Profile state to calculate the difference once the mission is completed
/// </summary>
public class PersistentDataStorage
{
    /// <summary>
    /// The fields are static, so every instance reads and writes the same data.
    /// </summary>
    public static PersistentDataStorage _instance;
    public static GameResults _lastGameResults;
    public static PlayerProfileData _prevProfileState;
    
    public GameResults GameResults => _lastGameResults;
    
    public PlayerProfileData PrevProfileState => _prevProfileState;
    
    public void StorePreviousPlayerProfileState()
    {
        _prevProfileState = PlayerManager.GetActivePlayerProfile();
    }

    public void StoreGameResults(GameResults results)
    {
        _lastGameResults = results;
    }

    public static PersistentDataStorage Instance
    {
        get
        {
            // Created on first access and reused afterwards.
            if (_instance == null)
                _instance = new PersistentDataStorage();
            return _instance;
        }
    }
}
