using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Reads the values other players keep in their account data (their cosmetics, ...).
/// </summary>
public class RemoteSyncVariables
{
    private static RemoteSyncVariables _instance;

    public static RemoteSyncVariables instance => _instance ??= new RemoteSyncVariables();

    /// <summary>
    /// Asks for the data of the entity's account and hands it, key by key, to onData; onError
    /// gets the failure (also when the entity is unknown).
    /// </summary>
    public void GetRemoteData(EntityKey entity, Action<Dictionary<string, UserDataRecord>> onData, Action<PlayFabError> onError)
    {
        if (entity == null || string.IsNullOrEmpty(entity.Id))
        {
            onError?.Invoke(new PlayFabError { ErrorMessage = "No entity to read the data of." });
            return;
        }

        PlayFabClientAPI.GetUserData(new GetUserDataRequest { PlayFabId = entity.Id },
            result => onData?.Invoke(result.Data ?? new Dictionary<string, UserDataRecord>()),
            error => onError?.Invoke(error));
    }
}
