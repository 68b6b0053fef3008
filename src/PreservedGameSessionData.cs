/*
 * An asset that captures the active session and the supply totals, then saves the capture as a
 * PlayFab entity object before loading the Orbital scene.
 */
using System.Collections.Generic;
using UnityEngine;
using SYSALIN.Utils;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.DataModels;
using SYSALIN.Profile;
using UnityEngine.SceneManagement;
using PlayFab.SharedModels;

[CreateAssetMenu(menuName = "ScriptableObjects/PreservedGameSessionData", fileName = "PreservedGameSessionData")]
public class PreservedGameSessionData : ScriptableObject
{
    /// <summary>
    /// Replaced as a whole by each PreserveActiveSession call; GameSessionSuppliesManager loads
    /// this asset from Resources to read it back.
    /// </summary>
    public PreservedGameSession PreservedGameSession;

    public void PreserveActiveSession()
    {
        // Alloys and Biomass come from GameSessionSuppliesManager, so both that manager and
        // GameSessionManager must have instances at save time.
        PreservedGameSession = new PreservedGameSession
        {
            ClientSessionVersion = GameSessionManager.CLIENT_SESSION_VERSION,
            GameSessionID = GameSessionManager.Instance.GameSession.ToString(),
            Ship = GameSessionManager.Instance.GameSession.Ship,
            PreservedQuest = GameSessionManager.Instance.GameSession.ToPreservedQuest(),
            Alloys = GameSessionSuppliesManager.Instance.AlloyAmount,
            Biomass = GameSessionSuppliesManager.Instance.BiomassAmount,
            ShipData = GameSessionManager.Instance.GameSession.PreservedShipData
        };
    }

    public void StoreToCloud()
    {
        PreserveActiveSession();
        GameSessionManager.AddConsoleMessage(PreservedGameSession.GameSessionID);

        var request = new DataModel.ObjectModel(PreservedGameSession);

        var modelRequest = new SetObjectsRequest()
        {
            Entity = new PlayFab.DataModels.EntityKey() { Id = PlayFabAuthenticationService.cachedResult?.EntityToken?.Entity?.Id, Type = PlayFabAuthenticationService.cachedResult?.EntityToken?.Entity?.Type },
            Objects = new List<SetObject>() { request.ObjectModel }
        };

        // The Orbital scene loads whether the save succeeds or fails; a failure only adds a
        // console message.
        PlayFabDataAPI.SetObjects(modelRequest,
            result => { SceneManager.LoadSceneAsync((int)Scenes.Orbital); },
            error =>
            {
                GameSessionManager.AddConsoleMessage($"Request Error: {error.GenerateErrorReport()}");
                SceneManager.LoadSceneAsync((int)Scenes.Orbital);
            });
    }
}
