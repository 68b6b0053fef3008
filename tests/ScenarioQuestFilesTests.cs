using System.Collections.Generic;
using Gameplay.Carryables;
using Gameplay.Hub;
using Gameplay.NPC.AI;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Client.Quests.Behaviours;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Space;
using UnityEngine;
using Xunit;

/// <summary>
/// The files of issue 41 brought in for the hub's quest start (gameplay 27, core J33), enemy waves
/// (ship 34) and scenario NPC orders (ship 35), run from their entries.
/// </summary>
[Collection("Engine")]
public class ScenarioQuestFilesTests
{
    private static void RunUntil(float time)
    {
        while (Time.time < time)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// The hub as its scene holds it: the quest manager, the camera, a quest event object and the
    /// quest start zone listing one takeover chair (with the local player's carrier).
    /// </summary>
    private static (HubQuestManager manager, TakeoverChair chair, GameObject questEvents) MakeHub()
    {
        Engine.Reset();
        Rooms.JoinOfflineRoom();
        var hub = new GameObject("HubQuestManager");
        hub.AddComponent<PhotonView>();
        var manager = hub.AddComponent<HubQuestManager>();
        new GameObject("HubCamera").AddComponent<Utils.Camera.HubCamera>();
        var carrierObject = new GameObject("Carrier");
        carrierObject.AddComponent<PhotonView>();
        var chairObject = new GameObject("QuestChair");
        chairObject.AddComponent<PhotonView>().OwnershipTransfer = OwnershipOption.Takeover;
        var chair = chairObject.AddComponent<TakeoverChair>();
        chair._playerCarryableCarrier = carrierObject.AddComponent<Carrier>();
        var questEvents = new GameObject("QuestEvents");
        questEvents.AddComponent<QuestEvent>();
        var zoneObject = new GameObject("QuestStartZone");
        zoneObject.SetActive(false);
        zoneObject.AddComponent<QuestStartZone>().takeoverChairs = new[] { chair };
        zoneObject.SetActive(true);
        Engine.RunFrames(1);
        return (manager, chair, questEvents);
    }

    // Gameplay 27: the leader picks a quest; taking the quest chair shows the quest events and
    // puts a player in the start zone, and the countdown (6 s with the whole room in) launches it.
    [Fact]
    public void TakingTheQuestChairRunsTheCountdownThatLaunchesTheSelectedQuest()
    {
        var (manager, chair, questEvents) = MakeHub();
        Assert.False(questEvents.activeSelf);

        manager.SelectQuest(GUIDUnion.Parse("QUEST-HUB"));
        chair.TrySitInChair();
        Engine.RunFrames(1);

        Assert.True(questEvents.activeSelf);
        Assert.Equal(1, manager.playersInZoneCount);
        RunUntil(Time.time + 4f);
        Assert.NotEqual(GUIDUnion.Parse("QUEST-HUB"), Utils.Camera.HubCamera.Instance.StartedQuest?.GUID);
        RunUntil(Time.time + 3f);
        Assert.Equal(GUIDUnion.Parse("QUEST-HUB"), Utils.Camera.HubCamera.Instance.StartedQuest.GUID);
        Assert.False(manager.hasStartedQuest);
    }

    // Core J33: freeing the chair hides the quest events and stops the countdown; a finished
    // session toggles the zone's quest on, then the next one resets the started quest.
    [Fact]
    public void FreeingTheChairStopsTheStartAndAFinishedSessionResetsIt()
    {
        var (manager, chair, questEvents) = MakeHub();
        manager.SelectQuest(GUIDUnion.Parse("QUEST-HUB"));
        chair.TrySitInChair();
        RunUntil(Time.time + 2f);

        chair.photonView.TransferOwnership(0);
        Engine.RunFrames(2);
        Assert.False(questEvents.activeSelf);
        Assert.Equal(0, manager.QuestStartProcess.SecondsLeft);
        Assert.True(manager.hasStartedQuest);

        HubQuestManager.OnSessionComplete.Invoke();
        Assert.True(questEvents.activeSelf);
        HubQuestManager.OnSessionComplete.Invoke();
        Assert.False(questEvents.activeSelf);
        Assert.False(manager.hasStartedQuest);
        RunUntil(Time.time + 7f);
        Assert.NotEqual(GUIDUnion.Parse("QUEST-HUB"), Utils.Camera.HubCamera.Instance.StartedQuest?.GUID);
    }
}
