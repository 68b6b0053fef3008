using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Ship.Object;
using SYSALIN.Space;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.InputSystem;
using static UnityEngine.InputSystem.InputActionRebindingExtensions;
using BindingDeviceType = SYSALIN.Game.Skills.Talents.BindingDeviceType;
using Debug = System.Diagnostics.Debug;

/*
 * Analytics class for sending data to PlayFab
 * Call SendPlayfabEvent() for generic events
 * Use specific event arguments for more specific events
 */
public class AnalyticsManager
{
    // Flag for enabling verbose logging of sent events
    public static bool VERBOSE_EVENT;

    // Number of times to try re-sending a failed event
    public const int RESEND_ATTEMPT_COUNT = 3;

    /// <summary>
    /// Static trackers shared across the whole process. Their values feed the ship and turret
    /// events.
    /// </summary>
    public static PlayerShipInfoTracking PlayerShipTracking;
    public static TurretTrackingModel TurretTracking;

    public string _sessionID;

    // Singleton
    public static AnalyticsManager _instance;
    /// <summary>
    /// Created lazily on first access. _instance is public, so code outside this class can replace
    /// or clear it.
    /// </summary>
    public static AnalyticsManager Instance
    {
        get
        {
            if (_instance == null) _instance = new AnalyticsManager();
            return _instance;
        }
    }
   
    /// <summary>
    /// Defaults to false, so no event is sent until this is set to true.
    /// </summary>
    public bool AllowDataCollection; // local setting manipulation will be prevented 


    /// <summary>
    /// 
    /// TELEMETRY COLLECTION EVENTS
    /// 
    /// Pass in the event name and any associated information which will be added to the JSON
    /// If the event fails it will try to resend the failure again up to 3 times
    /// If all attempts fail it will drop the message and log a message back at the failing location
    /// </summary>
    /// <param name="eventName"> BASE EVENT NAME</param>
    /// <param name="data"> ADITIONAL EVENT DATA</param>
    /// <param name="attempt"> ATTEMPT COUNTER</param>
    public void SendPlayfabEvent(string eventName, Dictionary<string, object> data, int attempt = 0)
    {
        // attempt counts resends. Callers leave it at 0, and OnEventFail raises it by one per
        // failure.
        if (!AllowDataCollection)
        {
            return;
        }

        var request = new WriteTelemetryEventRequest()
        {
            Body = new Dictionary<string, object>(),
            EventName = eventName
        };

        // Adds the shared header keys straight into the caller's dictionary, so after the call
        // that dictionary also holds them.
        AddHeader(ref data);

        foreach (var pair in data)
        {
            try
            {
                // Only string, int, long, double, float and bool pass the filter. Enums, GUIDUnion
                // and other types are dropped.
                if (pair.Value.GetType() == typeof(string) ||
                    pair.Value.GetType() == typeof(int) ||
                    pair.Value.GetType() == typeof(long) ||
                    pair.Value.GetType() == typeof(double) ||
                    pair.Value.GetType() == typeof(float) ||
                    pair.Value.GetType() == typeof(bool) ||
                    pair.Value.GetType() == typeof(Boolean))
                {
                    request.Body.Add(pair.Key, pair.Value);
                }
                else
                {
                    // Debug here is System.Diagnostics.Debug, so this call only takes effect in
                    // builds with DEBUG defined. The entry is skipped either way.
                    Debug.Fail("WARNING INVALID DATA TYPE!!!" + pair.Value.GetType());
                }
            }
            catch
            {
            }
        }

        // Send the request
        PlayFabClientAPI.WriteTelemetryEvent(request, (response) => { }, (error) => OnEventFail(error, eventName, data, attempt));
    }

    #region Action Callbacks

    // Callback function for failed events. Resends the event until the attempt limit is reached
    private void OnEventFail(PlayFabError error, string eventName, Dictionary<string, object> data,
        int resendAttempt)
    {
        // With a limit of 3, failures at attempts 0, 1 and 2 each call SendPlayfabEvent again. A
        // failure at attempt 3 only logs, so there are at most four sends.
        if (error != null &&
            resendAttempt <
            RESEND_ATTEMPT_COUNT) //it is valid behavior for there to be a result with no error as a response on API success
        {
            Debug.Fail("ERROR:  " + eventName + "  " + error.ErrorMessage);
            SendPlayfabEvent(eventName, data, resendAttempt + 1);
        }
        else if (error != null && resendAttempt == RESEND_ATTEMPT_COUNT)
        {
            // Final failure: the event is dropped after this log.
            Debug.Fail(error.ErrorMessage);
        }
    }

    #endregion

    /// <summary>
    /// SHARED HEADER DATA
    /// </summary>
    /// <param name="dict"></param>
    public void AddHeader(ref Dictionary<string, object> dict)
    {
        // Session ID for grouping your train of events
        dict.TryAdd("sessionId", _sessionID);

        // Client Time
        dict.TryAdd("clientTime", Time.time);

        // Lobby info
        LobbyId(out var lobbyId);
        // The lobby is sent as the hash code of its GUID, not as the GUID string, and as "0" when
        // there is no lobby.
        dict.TryAdd("lobbyId", lobbyId.ToString());

        // Team Id
        dict.TryAdd("teamId", TeamID());

        // Ship Id
        ShipIds(out var shipId, out var shipVariantId);
        // Both ship values read "NotInSpace" whenever the player or ship chain is incomplete.
        dict.TryAdd("shipId", shipId);
        dict.TryAdd("shipVariantId", shipVariantId);

        // Quest info
        // Quest name
        string questName = null;
        ActiveQuestName(out questName);
        // questName is "None" unless a quest is being attempted.
        dict.TryAdd("questName", questName);

        // Questing or quickplay mode
        dict.TryAdd("questType", GetQuestType());

        // Endless mode
        dict.TryAdd("endlessMode", IsEndlessMode());

        // Current Mission/Objective info
        // Mission or objective GUID
        GameSessionId(out var gameSessionID);
        // Outside a scenario this is the string form of GUIDUnion.Empty.
        dict.TryAdd("gameSessionID", gameSessionID.ToString());

        // Sector ID
        SectorID(out var sectorID);
        // Empty string when there is no current scenario; the bool result is ignored here.
        dict.TryAdd("sectorId", sectorID);

        // Current objective list. This is a string value
        CurrentObjectiveList(out var currentObjList, out var mutatorName);
        dict.TryAdd("objectiveList", currentObjList);
        // mutatorName stays null without a mutator twist. A null value throws on GetType in the
        // filter, and the empty catch then drops it.
        dict.TryAdd("mutatorName", mutatorName);

        // Player count as a string, to help with Kusto simplification
        dict.TryAdd("playerCount", PlayerCount());

        // Time since quest start
        dict.TryAdd("timeSinceQuestStart", TimeSinceQuestStart());

        // Current Platform
        dict.TryAdd("Platform", Application.platform.ToString());

        // Input device
        dict.TryAdd("inputDeviceType", InputDevice());
    }

    /// <summary>
    /// Team/crew ID
    /// </summary>
    /// <returns></returns>
    public string TeamID()
    {
        // "0" stands for having no crew.
        return Main.instance._currentCrew == null ? "0" : Main.instance._currentCrew.GUID.ToString();
    }

    /// <summary>
    /// Time since player started the current quest
    /// </summary>
    /// <returns></returns>
    public int TimeSinceQuestStart()
    {
        // Whole seconds, truncated: 12.9 becomes 12. The value is -1 when not logged in or when
        // QuestStartTime is -1.
        var secs =  PlayFabClientAPI.IsClientLoggedIn() && Main.QuestStartTime != -1.0 ? Time.time - Main.QuestStartTime : -1;
        return (int)secs;
    }

    /// <summary>
    /// Sector info from the current scenario if in mission
    /// </summary>
    /// <param name="sectorId"></param>
    /// <returns></returns>
    public bool SectorID(out string sectorId)
    {
        // Assigned before the checks so the out parameter is always set, even on the early return.
        sectorId = "";
        if (GameManager.instance == null || GameManager.instance.CurrentScenario == null)
        {
            return false;
        }

        sectorId = GameManager.instance.CurrentScenario.Location;
        return true;
    }

    /// <summary>
    /// String list generation of all current player objectives
    /// </summary>
    /// <param name="objectives"></param>
    public void CurrentObjectiveList(out string objectives, out string mutatorName)
    {
        // Each name gets a trailing comma, so objectives A and B give "A,B,". With no objectives
        // the string is empty.
        var objList = "";
        if (ScenarioManagerProper.current != null &&
            ScenarioManagerProper.current.CurrentObjectives4 != null &&
            ScenarioManagerProper.current.CurrentObjectives4.Length > 0)
        {
            // Loop through teh objectives
            foreach (var currObj in ScenarioManagerProper.current.CurrentObjectives4)
            {
                objList += currObj.name + ",";
            }
        }

        mutatorName = null;
        var twist = ScenarioManagerProper.current != null ? ScenarioManagerProper.current.GetTwist() : null;
        if (twist != null)
        {
            var mut = twist.GetComponent<Gameplay.Mutators.Mutator>();
            if (mut != null)
            {
                if (objList == "")
                {
                    // Only when there are no objectives: gives "Free Roam.Name", or plain "Free
                    // Roam" when the mutator has no name.
                    objList = "Free Roam" + (string.IsNullOrEmpty(mut.MutatorName) ? "" : ("." + mut.MutatorName));
                }

                mutatorName = mut.MutatorName;
            }
        }

        objectives = objList;
    }

    /// <summary>
    /// Game session ID
    /// </summary>
    /// <param name="gameSessionID"></param>
    /// <returns></returns>
    public bool GameSessionId(out string gameSessionID)
    {
        // Default used when there is no scenario.
        gameSessionID = GUIDUnion.Empty.ToString();

        if (GameManager.instance == null || GameManager.instance.CurrentScenario == null)
        {
            return false;
        }

        gameSessionID = GameManager.instance.CurrentScenario.GUID.ToString();
        return true;
    }

    /// <summary>
    /// Active quest name, if any.
    /// </summary>
    /// <param name="questName"></param>
    /// <returns></returns>
    public bool ActiveQuestName(out string questName)
    {
        if (Main.instance._attemptingQuest && Main.instance._quest != null)
        {
            // Sends the quest asset's file name, not the GUID.
            questName = Main.instance._quest.Guid.GetAssetName();
            return true;
        }

        questName = "None";
        return false;
    }

    /// <summary>
    /// Current quest type
    /// </summary>
    /// <returns></returns>
    public string GetQuestType()
    {
        var questType = "None";
        {
            // Reflects which menu panel is open, not the quest itself. Any other panel, or none,
            // gives "None".
            if (MenuSystem.MenuUi._activePanel && MenuSystem.MenuUi._activePanel.Type == UIPanel.PanelType.Quest)
            {
                // 1 == quest
                questType = "Quest";
            }
            else if (MenuSystem.MenuUi._activePanel && MenuSystem.MenuUi._activePanel.Type == UIPanel.PanelType.Play)
            {
                // 2 == Quickplay
                questType = "QuickPlay";
            }
        }

        return questType;
    }

    /// <summary>
    /// Is the current quest set to endless
    /// </summary>
    /// <returns></returns>
    public bool IsEndlessMode()
    {
        var isEndlessQuest = false;
        // False unless a quest is being attempted and its duration is Endless.
        if (Main.instance._attemptingQuest && Main.instance._quest != null)
        {
            if (Main.instance._quest.Duration == ResourceAssets.QuestDuration.Endless)
            {
                isEndlessQuest = true;
            }
        }

        return isEndlessQuest;
    }

    /// <summary>
    /// Number of players as a string, so we can use Kusto contains command to verify number of players in the session when recording an event
    /// </summary>
    /// <returns></returns>
    public string PlayerCount()
    {
        // Sent as a string. Having no crew counts as one player.
        return Main.instance._currentCrew == null ? "1" : Main.instance._currentCrew.Order.Players.Count.ToString();
    }

    /// <summary>
    /// Current ship and variant GUID
    /// </summary>
    /// <param name="shipId"></param>
    /// <param name="shipVariantId"></param>
    public void ShipIds(out string shipId, out string shipVariantId)
    {
        shipId = "NotInSpace";
        shipVariantId = "NotInSpace";
        // Core.instance goes through Unity's object truth test, so a destroyed Core also counts as
        // missing.
        if (!Core.instance || Core.instance.Player == null || Core.instance.Player.Ship == null ||
            Core.instance.Player.Ship.Definition == null)
        {
            return;
        }

        shipId = Core.instance.Player.Ship.Definition.GUID.ToString();
        shipVariantId = Core.instance.Player.Ship.ShipVariantId.ToString();
    }

    /// <summary>
    /// Lobby Id
    /// </summary>
    /// <param name="lobbyId"></param>
    public void LobbyId(out string lobbyId)
    {
        lobbyId = "0";
        if (!Core.instance || Core.instance.Lobby == null)
        {
            return;
        }

        // GetHashCode gives an int, so different lobbies can share a value.
        lobbyId = Core.instance.Lobby.GUID.GetHashCode().ToString();
    }

    /// <summary>
    /// Send lobby joined event
    /// </summary>
    public void SendLobbyJoined()
    {
        SendPlayfabEvent("LobbyJoined", new Dictionary<string, object>());
    }

    /// <summary>
    /// Send lobby left event 
    /// </summary>
    public void SendLobbyLeft()
    {
        SendPlayfabEvent("LobbyLeft", new Dictionary<string, object>());
    }

    /// <summary>
    /// Send game session start 
    /// </summary>
    public void SendGameSessionStart(string missionName)
    {
        var data = new Dictionary<string, object>();
        data.Add("missionName", missionName);
        SendPlayfabEvent("StartGameSession", data);
    }

    /// <summary>
    /// Game session ended
    /// </summary>
    /// <param name="missionGUID"></param>
    /// <param name="missionSuccess"></param>
    /// <param name="time"></param>
    public void SendGameSessionEnd(bool missionSuccess, double time, GUIDUnion missionGUID)
    {
        var data = new Dictionary<string, object>();

        data.Add("missionId", missionGUID.ToString());
        data.Add("missionSuccess", missionSuccess);
        data.Add("playedTimeInSeconds", time);

        SendPlayfabEvent("SessionStopped", data);
    }

    /// <summary>
    /// Sends tutorial step information
    /// </summary>
    /// <param name="tutorialStepId"></param>
    /// <param name="durationOfStep"></param>
    /// <param name="totalDurationOfTutorial"></param>
    public void SendTutorialStep(string tutorialStepId, float durationOfStep, float totalDurationOfTutorial)
    {
        var data = new Dictionary<string, object>();
        data.Add("tutorialStepId", tutorialStepId);
        data.Add("durationOfStep", durationOfStep);
        data.Add("totalDurationTillThisStep", totalDurationOfTutorial);

        SendPlayfabEvent("TutorialStep", data);
    }

    /// <summary>
    /// Send event for an objective being started
    /// </summary>
    /// <param name="objective"></param>
    public void SendObjectiveStart(SYSALIN.Game.Scenarios.Objective objective)
    {
        var data = new Dictionary<string, object>();
        // Requires ScenarioManagerProper.current to be set, or this throws.
        data.Add("mission_guid", ScenarioManagerProper.current.GUID.ToString());
        data.Add("objective", objective.name);
        data.Add("twists", $"{ObjectiveTwistList(objective)}");

        SendPlayfabEvent("ObjectiveStart", data);
    }

    /// <summary>
    /// Send event for when the current objective is finished
    /// </summary>
    /// <param name="objective"></param>
    public void SendObjectiveEnded(SYSALIN.Game.Scenarios.Objective objective, float currentShipHipPoints,
        float damageTakenDuringObjective, float lowestHitPoints)
    {
        var data = new Dictionary<string, object>();
        data.Add("hitPointsRemain", currentShipHipPoints);
        data.Add("totalDamageTaken", damageTakenDuringObjective);
        // Seconds since the current objective began, taken from game time.
        data.Add("objectiveTimeSince", Time.time - ScenarioManagerProper.current.GetTimeOfCurrentObjectiveStart());
        data.Add("lowestHitPointsReached", lowestHitPoints);

        SendPlayfabEvent("ObjectiveEnded", data);
    }

    public void SendCrypticsEnded(CrypticCore crypticCore)
    {
        var data = new Dictionary<string, object>();
        // The as cast yields null when the ship is not a PlayerShip.
        var playerShip = GameSceneAssetsSyncer.current.PlayerShip as PlayerShip;
        data.Add("Name", crypticCore.Name);
        data.Add("cryptic_dd_guid", crypticCore.MySystemGuid.ToString());
        data.Add("guid", crypticCore.GUID.ToString());
        data.Add("result", crypticCore.SystemCompleted);
        // Seconds since the hack began, taken from game time.
        data.Add("time_spent", Time.time - crypticCore.HackTime);
        data.Add("hitPointsRemain", playerShip.MyShipInfo.CurrentHitPoints);
        SendPlayfabEvent("CrypticEnd", data);
    }

    /// <summary>
    /// Resource fabrication event
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="cost"></param>
    /// <param name="alloyRemaining"></param>
    public void SendFabrication(string itemId, int cost, int alloyRemaining)
    {
        var data = new Dictionary<string, object>();
        data.Add("itemId", itemId);
        data.Add("alloyCost", cost);
        data.Add("totalAlloyRemaining", alloyRemaining);

        SendPlayfabEvent("Fabrication", data);
    }

    /// <summary>
    /// Resource fabricator inscribe
    /// </summary>
    /// <param name="guid"></param>
    /// <param name="rarityType"></param>
    public void SendFabricatorInscribe(GUIDUnion guid, RarityType rarityType)
    {
        var data = new Dictionary<string, object>();
        data.Add("guid", guid.ToString());
        data.Add("Rarity", rarityType.RarityName());

        SendPlayfabEvent("FabricatorInscribe", data);
    }

    /// <summary>
    /// Resource recycle
    /// </summary>
    /// <param name="itemId"></param>
    public void SendRecycle(string itemId)
    {
        var data = new Dictionary<string, object>();
        data.Add("itemId", itemId);

        SendPlayfabEvent("Recycle", data);
    }

    /// <summary>
    /// Battery cell used on module
    /// </summary>
    /// <param name="module"></param>
    public void SendBattery(CellModule module)
    {
        // Sends the highest Percent among the module's charges.
        var activeCell = module.Charges.Max(s => s.Percent);
        var data = new Dictionary<string, object>();
        data.Add("batteryType", activeCell);
        data.Add("moduleId", module.ContainerGuid.ToString());

        SendPlayfabEvent("Battery", data);
    }

    /// <summary>
    /// Player manually dropped datalog
    /// </summary>
    /// <param name="datalog"></param>
    public void SendDatalog(SYSALIN.Objects.CarryableObject datalog)
    {
        var data = new Dictionary<string, object>();
        data.Add("datalogId", datalog.ContainerGuid.ToString());

        SendPlayfabEvent("Datalog", data);
    }

    /// <summary>
    /// Send player Death with cause of death
    /// </summary>
    /// <param name="cause"></param>
    public void SendDeath(SYSALIN.Game.DeathCause cause)
    {
        var data = new Dictionary<string, object>();
        data.Add("deathCause", cause.ToString());

        SendPlayfabEvent("Death", data);
    }

    /// <summary>
    /// Send Emergency
    /// </summary>
    public void SendEmergency()
    {
        SendPlayfabEvent("Emergency", new Dictionary<string, object>());
    }

    public void SendAstralJump(Code.Gameplay.Sector destination)
    {
        var data = new Dictionary<string, object>();
        if (destination != null)
        {
            // name is already a string; ToString returns the same text.
            data.Add("destinationSectorName", destination.name.ToString());
        }
        else
        {
            data.Add("destinationSectorName", "NoDestination");
        }


        SendPlayfabEvent("AstralJump", data);
    }

    /// <summary>
    /// Send player rank up event with current rank level
    /// </summary>
    /// <param name="rank"></param>
    public void SendRankUp(int rank)
    {
        var data = new Dictionary<string, object>();
        data.Add("NewRank", rank);
        SendPlayfabEvent("RankUp", data);
    }

    public void SendFavorLevelRankUp(int endgameRank)
    {
        var data = new Dictionary<string, object>();
        data.Add("newTier", endgameRank);
        SendPlayfabEvent("FavorLevelRankUp", data);
    }
    /// <summary>
    /// Send xp added event
    /// </summary>
    /// <param name="xpAmount"></param>
    /// <param name="totalXp"></param>
    public void SendXPEvent(long xpAmount, long totalXp)
    {
        var data = new Dictionary<string, object>();
        data.Add("xpGained", xpAmount);
        data.Add("totalXpRemaining", totalXp);
        SendPlayfabEvent("XPAdded", data);
    }

    /// <summary>
    /// Send event adding or removing an item from a ship 
    /// </summary>
    /// <param name="shipId"></param>
    /// <param name="itemId"></param>
    /// <param name="wasAdded"></param>
    public void SendShipItem(string shipId, string itemId, bool wasAdded)
    {
        var data = new Dictionary<string, object>();
        data.Add("shipId", shipId);
        data.Add("itemId", itemId);
        data.Add("itemAdded", wasAdded); // false means it was removed
        SendPlayfabEvent("ItemChange", data);
    }

    public void SendModuleInstallation(GUIDUnion moduleGuid, bool wasInstalled, int socketIndex)
    {
        var data = new Dictionary<string, object>();
        data.Add("moduleId", moduleGuid.ToString());
        data.Add("moduleInstalled", wasInstalled);
        data.Add("socketIndex", socketIndex);
        SendPlayfabEvent("ItemInstalledChanged", data);
    }

    public void SendSilentMode(bool wasActivated)
    {
        var data = new Dictionary<string, object>();
        data.Add("wasActivated", wasActivated);
        SendPlayfabEvent("SilentMode", data);
    }

    public void SendCharacterItem(string cosmeticType, GUIDUnion oldItemId, GUIDUnion newItemId)
    {
        var data = new Dictionary<string, object>();
        data.Add("cosmeticType", cosmeticType);
        data.Add("oldItemGUID", oldItemId.ToString());
        data.Add("newItemGUID", newItemId.ToString());
        SendPlayfabEvent("RankUpgrade", data);
    }

    /// <summary>
    /// Send an event with start of a quest
    /// </summary>
    public void SendQuestStart(ResourceAssets.QuestAssetRef quest, int seed)
    {
        var data = new Dictionary<string, object>();
        data.Add("questName", quest.GetAssetName());
        data.Add("seed", seed);
        SendPlayfabEvent("QuestStart", data);

        // After the quest start, sends one DatalogAcquired event for each datalog already on a
        // shelf of the player ship.
        var playerShip = GameSceneAssetsSyncer.current.PlayerShip as PlayerControlledShip;
        if (playerShip)
        {
            foreach (var item in FindShelves(playerShip))
            {
                foreach (var cargo in item.CarryableObjects)
                {
                    // Counts a cargo item as a datalog when it, or a parent, has a Datalog
                    // component.
                    var dataLog = cargo.GetComponentInParent<Datalog>();
                    if (dataLog)
                    {
                        var datalogData = new Dictionary<string, object>();
                        datalogData.Add("datalogName", cargo.Name);
                        datalogData.Add("file_id", cargo.ContainerGuid.ToString());
                        SendPlayfabEvent("DatalogAcquired", datalogData);
                    }
                }
            }
        }
    }

    public List<CarryablesSocket> FindShelves(PlayerControlledShip ship)
    {
        var shelves = new List<CarryablesSocket>();
        // Returns an empty list when the ship, its info or its dynamic hull is missing. The
        // sockets are searched under the assigned visual hull.
        if (ship && ship.Info && ship.Info.DynamicHull)
        {
            var vhull = ship.Info.DynamicHull.AssignedVisualHull;
            var all = vhull.GetComponentsInChildren<CarryablesSocket>();
            foreach (var socket in all)
            {
                shelves.Add(socket);
            }
        }

        return shelves;
    }

    /// <summary>
    /// Send event for the end of the current quest
    /// </summary>
    /// <param name="hitPointsRemain"></param>
    /// <param name="totalDamageTaken"></param>
    /// <param name="lowestHitPointsReached"></param>
    public void SendQuestEnd(float hitPointsRemain, float totalDamageTaken, float lowestHitPointsReached)
    {
        var data = new Dictionary<string, object>();
        data.Add("hitPointsRemain", hitPointsRemain);
        data.Add("totalDamageTaken", totalDamageTaken);
        data.Add("lowestHitPointsReached", lowestHitPointsReached);
        SendPlayfabEvent("QuestEnd", data);
    }

    /// <summary>
    /// Get all the twists applied to this objective and string them togeter with a comman for output in the event
    /// </summary>
    /// <param name="objective"></param>
    /// <returns></returns>
    public string ObjectiveTwistList(SYSALIN.Game.Scenarios.Objective objective)
    {
        var twistNames = "";
        foreach (var twist in objective.Twists)
        {
            // Leaves a trailing comma, as in "TwistA,TwistB,".
            twistNames += twist.name + ",";
        }

        return twistNames;
    }

    /// <summary>
    /// Send event after exiting pilot mode into regular space.
    /// </summary>
    /// <param name="pilotTimeInSeconds"></param>
    public void SendPilotFree(float pilotTimeInSeconds, int thrusterBoostersUsed)
    {
        var data = new Dictionary<string, object>();
        data.Add("activeTime", pilotTimeInSeconds);
        data.Add("thruster_boosts_used", thrusterBoostersUsed);
        SendPlayfabEvent("PilotFreeTime", data);
    }

    public void SendTurretFree(string moduleId, string weaponName, string mods, float duration, int shotsFired,
        int shotsHit, int kills)
    {
        var data = new Dictionary<string, object>();
        data.Add("moduleId", moduleId);
        data.Add("weaponName", weaponName);
        data.Add("mods", mods);
        data.Add("activeTime", duration);
        data.Add("shotsFired", shotsFired);
        data.Add("shotsHit", shotsHit);
        data.Add("kills", kills);
        SendPlayfabEvent("TurretFree", data);
    }

    public void SendEVAReturn(float totalEvaTime)
    {
        var data = new Dictionary<string, object>();
        data.Add("evaTime", totalEvaTime);
        SendPlayfabEvent("EVA_Return", data);
    }

    public void SendModuleModInstallation(string moduleName, string modDisplayName, bool wasInstalled)
    {
        var data = new Dictionary<string, object>();
        data.Add("moduleName", moduleName);
        data.Add("modDisplayName", modDisplayName);
        data.Add("install", wasInstalled);
        SendPlayfabEvent("ModInstallEvent", data);
    }

    public void SendTacticalScannerLeave(float duration, int radialGameSuccess, int radialGameFail, int targetLocks,
        int jammerUsed, int webifierUsed, int missilesUsed)
    {
        var data = new Dictionary<string, object>();
        data.Add("totalTime", duration);
        data.Add("radialGameSuccess", radialGameSuccess);
        data.Add("radialGameFail", radialGameFail);
        data.Add("targetLocks", targetLocks);
        data.Add("jammerUsed", jammerUsed);
        data.Add("webifierUsed", webifierUsed);
        data.Add("missilesUsed", missilesUsed);
        SendPlayfabEvent("TacticalScanner", data);
    }

    public void SendResourceChangeAlloy(string itemGuid, string source, int amountChange, int totalRemain)
    {
        // overloaded method can not use default param structure
        SendResourceChange(itemGuid, source, "Alloy", amountChange, totalRemain);
    }

    /// <summary>
    /// Fixes the resource name to "Biomass"; the sibling wrapper does the same for "Alloy".
    /// </summary>
    public void SendResourceChangeBiomass(string itemGuid, string source, int amountChange, int totalRemain)
    {
        SendResourceChange(itemGuid, source, "Biomass", amountChange, totalRemain);
    }

    public void SendResourceChange(string itemGuid, string source, string resourceName, int amountChange,
        int totalRemain)
    {
        var data = new Dictionary<string, object>();
        data.Add("resource", resourceName);
        data.Add("itemGuid", itemGuid);
        data.Add("source", source);
        data.Add("change", amountChange);
        data.Add("total", totalRemain);
        SendPlayfabEvent("ResourceChange", data);
    }

    public void SendPowerBreakerFlipped(int breakersFlipped, int totalBreakers)
    {
        var data = new Dictionary<string, object>();
        data.Add("breakersFlipped", breakersFlipped);
        data.Add("totalBreakers", totalBreakers);
        SendPlayfabEvent("PowerBreakersReset", data);
    }

    public void SendLootReceived(GUIDUnion unlockItemGuid, bool alreadyOwning)
    {
        var data = new Dictionary<string, object>();
        data.Add("itemReceivedGuid", unlockItemGuid.ToString());
        data.Add("alreadyOwned", alreadyOwning);
        SendPlayfabEvent("LootReceived", data);
    }

    public void SendGravityScooped(GUIDUnion itemID)
    {
        var data = new Dictionary<string, object>();
        data.Add("itemGuid", itemID.ToString());
        SendPlayfabEvent("GravityScooped", data);
    }

    public void SendEnhancement(string enhancementName, string fromState, string toState, float grade,
        float durationMultiplier)
    {
        var data = new Dictionary<string, object>();
        data.Add("enhancement", enhancementName);
        data.Add("from_state", fromState);
        data.Add("to_state", toState);
        data.Add("durationMultiplier", durationMultiplier);
        SendPlayfabEvent("EnhancementChange", data);
    }

    public string InputDevice()
    {
        // Turns the stored controller device number into its enum name, for example a name instead
        // of 1.
        return ((BindingDeviceType)Main.instance.CurrentControllerDevice).ToString();
    }

    #region ModelClasses

    /// <summary>
    /// Holds ship hit point figures; Reset sets every field to zero.
    /// </summary>
    public class PlayerShipInfoTracking
    {
        public float HitPoints;
        public float TotalDamageTaken;
        public float LowestHitPointsReached;

        public void Reset()
        {
            HitPoints = 0;
            TotalDamageTaken = 0;
            LowestHitPointsReached = 0;
        }
    }

    public class TurretTrackingModel
    {
        public float turretUsageStarted;
        public int shotsFired;
        public int hits;
        public int kills;

        public void Reset()
        {
            // -1 marks that the turret is not in use, since 0 is a valid start time.
            turretUsageStarted = -1;
            shotsFired = 0;
            hits = 0;
            kills = 0;
        }
    }

    #endregion
}
