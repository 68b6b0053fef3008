/*
 * A serializable snapshot of a game session that GenerateGameSession turns back into a live
 * GameSession. It first installs GameSessionManager delegates that return the saved ship, the
 * quest asset and the preserved quest when the manager asks for them. It then builds the session
 * from the quest and ship with an empty mutator list.
 */
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Pun;
using SYSALIN.Profile;
using ResourceAssets;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game;

[Serializable]
public partial class PreservedGameSession
{
    public string ClientSessionVersion;

    public string GameSessionID;

    public List<GUIDUnion> Mutators;

    public PreservedQuest PreservedQuest;

    public int Alloys;

    public int Biomass;

    public GUIDUnion Ship;
    public PreservedPlayerShip ShipData;

    public GameSession GenerateGameSession()
    {
        // The ship delegate is installed only for a non-default ship; the quest delegates are
        // always installed.
        if (Ship != default)
        {
            GameSessionManager.Instance.onShipAdded = new GameSessionManager.getShipData(delegate
            {
                return Ship.GetAsShipRef();
            });
        }

        if (PreservedQuest != null)
        {
            // Tells the manager that this run resumes a preserved quest.
            GameSessionManager.Instance.StartedFromPreserved = true;
        }

        GameSessionManager.Instance.onQuestStart = new GameSessionManager.getQuestData(delegate
        {
            return PreservedQuest.QuestAsset.GetAsQuestRef();
        });

        GameSessionManager.Instance.onUseExisting = new GameSessionManager.getExistingSessionData(delegate
        {
            return PreservedQuest;
        });

        return new GameSession(PreservedQuest.QuestAsset.GetAsQuestRef(), new List<GUIDUnion>(), Ship.GetAsShipRef());
    }
}
