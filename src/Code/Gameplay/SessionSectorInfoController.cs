/*
 * Keeps one UI entry per GameSessionSector. Adding an entry instantiates an icon under the context
 * manager's ship info parent and records the sector name, solar system name and lock sprite.
 * Removing an entry destroys its icon and then drops the entry. On a game loop state change, every
 * icon is hidden in warp space and shown in any other state.
 */
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.GameLoopStateMachine.GameStates;
using Code.Client.Player.Interactions;
using UnityEngine;

namespace Code.Gameplay
{
    public class SessionSectorInfoController
    {
        /// <summary>
        /// Instance returns this field as it is and creates nothing, so it stays null until
        /// _instance is assigned.
        /// </summary>
        public static SessionSectorInfoController _instance;

        public static SessionSectorInfoController Instance
        {
            get
            {
                return _instance;
            }
        }

        public Dictionary<GameSessionSector, SessionSectorInfo> SessionSectorInfos { get; set; }
            = new Dictionary<GameSessionSector, SessionSectorInfo>();

        public void OnLocalGameStateChanged(IState oldState, IState newState)
        {
            foreach (var sessionSectorInfo in SessionSectorInfos.Values)
            {
                // Only the new state matters: icons are shown in every state except WarpSpace.
                sessionSectorInfo.iconObjectController.gameObject.SetActive(newState.Identifier != GameLoopDefinition.WarpSpace);
            }
        }

        public void AddSessionSectorInfo(global::Client.Player.Interactions.ContextInfo sectorInfoAsset, GameSessionSector gameSessionSector)
        {
            SessionSectorInfo sectorInfo = new SessionSectorInfo
            {
                iconObjectController = GameObject.Instantiate(sectorInfoAsset.interactablePrefab,
                                                                ContextManager.Instance._shipInfoParent.transform)
                                                                .GetComponent<InteractableGalaxyUIObjectController>(),
                sectorName = sectorInfoAsset.assetSector.DisplayName,
                solarSystemName = sectorInfoAsset.assetSolarSystem.DisplayName,
                lock_o = sectorInfoAsset.lock_o_Guid.FetchAssetReferenceLocal<Sprite>()
            };            
            // Dictionary.Add throws for a sector that is already registered, so each sector must
            // be removed before it is added again.
            SessionSectorInfos.Add(gameSessionSector, sectorInfo);
        }

        public void RemoveSessionSectorInfo(GameSessionSector gameSessionSector)
        {
            // The indexer throws KeyNotFoundException for a sector that was never added. The icon
            // is destroyed before the entry is dropped.
            SessionSectorInfo sectorInfo = SessionSectorInfos[gameSessionSector];
            GameObject.Destroy(sectorInfo.iconObjectController.gameObject);
            SessionSectorInfos.Remove(gameSessionSector);
        }

        public SessionSectorInfo GetSectorInfo(GameSessionSector gameSessionSector)
        {
            // Throws KeyNotFoundException for a sector that is not registered.
            return SessionSectorInfos[gameSessionSector];
        }
    }
}
