/*
 * Runs an endless quest across networked sections. It restores a preserved quest and hooks the
 * game session's section-switch and sector-entered events. On the master client, entering a new
 * sector sends an RPC that sets that sector's explore mission status and may append the next
 * section to the quest bank. On a section switch it loads the next section's first sector, moves
 * the single-sector-mission flag and may swap scene streaming. OnPhotonSerializeView shares the
 * host's section and current sector indices, and OnDestroy removes the handlers added in
 * LoadPreservedData.
 */
using Gameplay.Quests;
using Photon.Pun;
using UnityEngine;

public class EndlessQuestManager : QuestTypeManager, IPunObservable
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one reached here.
    /// </summary>
    public static EndlessQuestManager Instance { get; set; }

    public GameSession gameSession;
    public EndlessQuest endlessQuest;
    /// <summary>
    /// Filled only on receiving clients, from the host section's sector index sent in
    /// OnPhotonSerializeView.
    /// </summary>
    public int currentHostSectionIndex = 0;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Both arguments are ignored. The quest is read from the active game session, and only an
    /// endless preserved quest is loaded.
    /// </summary>
    public void ActivateEndlessQuest(GameSession gameSession, EndlessQuest endlessQuest)
    {
        var preservedQuestInAction = GameSessionManager.Instance.GameSession.ToPreservedQuest();
        if (preservedQuestInAction.Endless)
        {
            LoadPreservedData(preservedQuestInAction);
        }
    }
    
    public override void LoadPreservedData(PreservedQuest progress)
    {
        base.LoadPreservedData(progress);
        gameSession = GameSessionManager.Instance.GameSession;
        // OnSectionChange serves both switch events. These subscriptions use gameSession, which is
        // only assigned in this method, and OnDestroy relies on it to unsubscribe.
        gameSession.onNextSectionSwitch += OnSectionChange;
        gameSession.onCurrentSectionSwitch += OnSectionChange;
        gameSession.onSectorEntered += SectorEntered;
        endlessQuest = (EndlessQuest)progress.Quest.Item;
        // Replays sections from the start up to the last saved sector.
        LoadUntilSectorIsInLocalSection(progress.LastSectorIndex);
    }

    public void SectorEntered(GameSessionSector sector)
    {
        // The entered sector is looked up in the next section's data, not the current section's.
        var currentlyViewing = (EndlessQuestSectionData) gameSession.nextSection.SectionData;
        
        var index = currentlyViewing.SectorDataBySector[sector];

        // Only the master decides completion, and only for sectors past the furthest one opened:
        // with LastSectorToBeOpened at 3, entering index 4 sends the RPC and re-entering 3 sends
        // nothing.
        if (PhotonNetwork.IsMasterClient && index > gameSession.nextSection.LastSectorToBeOpened)
        {
            // RpcTarget.All runs CompleteSector on the master as well, so every client updates the
            // same mission.
            photonView.RPC("CompleteSector", RpcTarget.All, sector.SectorIndex,  (byte) HostableQuestSectionStatus.Success);
        }
    }

    public void SectorExited(GameSessionSector sector)
    {
        
    }

    [PunRPC]
    public void CompleteSector(int index, byte status)
    {
        // Falls back to the next section when there is no current section yet.
        var current = gameSession.currentSection;
        
        if (current == null)
            current = gameSession.nextSection;

        var currentlyViewing = (EndlessQuestSectionData) current.SectionData;
        // The received index is mapped back to its sector, and that sector's first key is what
        // GetNextSectionData receives.
        var sector = currentlyViewing.SectorDataBySector.SecondKeyByValue(index);
        // The first EXPLORE_SECTOR mission of that sector takes the received status.
        currentlyViewing.MissionsBySector[sector]["EXPLORE_SECTOR"][0].TrySetMissionStatus((MissionStatus)status);
        var nextSectionIndex = currentlyViewing.SectorDataBySector.FirstKeyByValue(sector);

        var nextSectionData =
            gameSession.endlessQuest.Data.GetNextSectionData(nextSectionIndex);

        if (gameSession.nextSection != null && gameSession.nextSection is HostableEndlessQuestSection hostableSection)
        {
            // Records the furthest opened sector, which SectorEntered compares against.
            hostableSection.LastSectorToBeOpened = index;
        }

        // Because && binds tighter than ||, the index check applies only when current and next are
        // the same section. So the master appends a section when there is no next section, or when
        // current equals next with a nonzero index, and in either case only if following data
        // exists.
        if ((gameSession.nextSection == null || gameSession.currentSection == gameSession.nextSection && nextSectionIndex != 0) &&
            nextSectionData != null && PhotonNetwork.IsMasterClient)
        {
            EndlessQuestSection section = new HostableEndlessQuestSection(endlessQuest);

            section.LoadSectionData(nextSectionData);
            CurrentQuestBank.AddSection(section);
        }
    }
    
    /// <summary>
    /// Needs a current section; it turns on the map icon of each of that section's sectors.
    /// </summary>
    public void RefreshSectorVisibility()
    {
        foreach (var sec in gameSession.currentSection.sectors)
            sec.mapData.SetMapicon(true);
    }

    public void OnSectionChange(GameSessionSection previous, GameSessionSection newCurrent, GameSessionSection newNext)
    {
        // The casts throw for any section data that is not EndlessQuestSectionData; newNext is not
        // used.
        var previousData = (EndlessQuestSectionData) previous.SectionData;
        var currentData = (EndlessQuestSectionData) newCurrent.SectionData;

        var contract = GameSessionManager.Instance.GameSession;
        // The next section's first sector is loaded before the early return, so this happens even
        // when the previous section has no missions by sector type.
        contract.nextSection.sectors[0].Load();

        if (previousData.MissionsBySectorType == null) return;

        // Moves the single-sector-mission flag from the previous section's sector to the new
        // current one.
        var previousSingleSectorMission = previousData.currentSpaceSector.mapData.SingleSectorMission;
        previousData.currentSpaceSector.mapData.SingleSectorMission = false;
        currentData.currentSpaceSector.mapData.SingleSectorMission = previousSingleSectorMission; 
        
        // Streaming is swapped only when three things hold: the loaded area is not the previous
        // sector's area, the loaded area is area 0, and a character camera controller exists in
        // the scene.
        if (SceneStreaming_Logic.Instance.GetLoadedSector() != previousData.currentSpaceSector.streamingArea &&
            SceneStreaming_Logic.Instance.GetLoadedSector() == SceneStreaming_Logic.Instance.GetStreamingAreaByIndex(0)  
            && UnityEngine.Object.FindObjectOfType<Opsive.UltimateCharacterController.Camera.CameraController>() != null)
        {
            DecalLodController.ActiveController.ControlLODAroundPlayerShip();
            
            StartCoroutine(SceneStreaming_Logic.Instance.SwapStreaming(SceneStreaming_Logic.Instance.GetLoadedSector(), previousData.currentSpaceSector.streamingArea, SceneStreaming_Logic.Instance.black, true));
        }
        
        RefreshSectorVisibility();
    }

    public void CatchUpToHostSection()
    {
    }

    /// <summary>
    /// Walks sector indices 0 to Count - 1 of the host section, maps each back to its sector, and
    /// counts those whose EXPLORE_SECTOR mission is Completed.
    /// </summary>
    public int SuccesfullyCompletedSections()
    {
        var successes = 0;
        

        for (int i = 0; i < gameSession.hostSection.SectionData.SectorDataBySector.Count; i++)
        {
            if (gameSession.hostSection.SectionData.MissionsBySectorType
                .MultiValueWithKey((StaticSectorSection)gameSession.hostSection.SectionData.SectorDataBySector.SecondKeyByValue(i))["EXPLORE_SECTOR"].Status == MissionStatus.Completed)
            {
                successes++;
            }
        }
        return successes;
    }
    
    /// <summary>
    /// Field order is fixed: a flag plus an optional index for the host section, then a flag plus
    /// an optional index for the current section. The reading branch consumes them in the same
    /// order.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // With no game session on this client, nothing is written or read.
        if (gameSession != null)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(gameSession.nextSection != null);
                if (gameSession.nextSection != null)
                    stream.SendNext(gameSession.hostSection.SectionData.currentSpaceSector.index);
                stream.SendNext(gameSession.currentSection != null);
                if (gameSession.currentSection != null)
                    stream.SendNext(gameSession.currentSection.SectionData.currentSpaceSector.index);
            }
            else
            {
                var hostHasSwitched = (bool) stream.ReceiveNext();
                if(hostHasSwitched)
                    currentHostSectionIndex = (int) stream.ReceiveNext();
                hostHasSwitched = (bool) stream.ReceiveNext();
                if(hostHasSwitched)
                    gameSession.currentSectorIndex = (int) stream.ReceiveNext();
            }
        }
    }

    /// <summary>
    /// Scans section data 0 to 29 for the section whose sector keyed 0 has the given index,
    /// rebuilding sections on the master along the way.
    /// </summary>
    public void LoadUntilSectorIsInLocalSection(int sectorIndex)
    {
        for (int i = 0; i < 30; i++)
        {
            var currentSection = endlessQuest.Data.GetSectionData(i);
            
            var currentSectionSectorIndex = currentSection.SectorDataBySector[0].index;
            // Adds a DecalLodController to this object when none is active, because
            // OpenZoneAroundPlayerShip below uses the active one.
            if (DecalLodController.ActiveController == null)
                gameObject.AddComponent<DecalLodController>();

            // Only the master rebuilds sections and marks the reached sector's missions.
            if (PhotonNetwork.IsMasterClient)
            {
                var section = new HostableEndlessQuestSection(endlessQuest);
                section.LoadSectionData(currentSection);
                // A section the bank already holds (added before this call recursed) is not added
                // again.
                if (!CurrentQuestBank.Sections.Exists(added => added.SectionData == currentSection))
                    CurrentQuestBank.AddSection(section, sectorIndex);

                // When this section holds the target sector, its explore mission is set Completed.
                // Every other mission in it, except CollectMissionFromOrbit ones, goes to
                // TryHideMission.
                if (section.data.SectorDataBySector.ContainsKey(sectorIndex))
                {
                    if (section.data.SectorDataBySector.MultiKeyByValue(sectorIndex) is StaticSectorSection staticSectorSection)
                    {
                        // The mission id is copied from the section data's mission before it is
                        // marked completed, so both refer to the same network mission.
                        section.MissionsBySector[staticSectorSection][staticSectorSection.ExploreMissionName][0].pvMissionId = section.data.MissionsBySector[staticSectorSection][staticSectorSection.ExploreMissionName][0].pvMissionId;
                        section.MissionsBySector[staticSectorSection][staticSectorSection.ExploreMissionName][0].TrySetMissionStatus(MissionStatus.Completed);

                        for (int index = 0; index < section.MissionsBySector[staticSectorSection].Values.Count; index++)
                        {
                            var mission = section.MissionsBySector[staticSectorSection].Values[index];
                            for (var i1 = 0; i1 < mission.Count; i1++)
                            {
                                var m = mission[i1];
                                if (m is CollectMissionFromOrbit) continue;
                                TryHideMission(m, currentSection.SectorDataBySector[section.SectorData.SectorDataBySector.FirstKeyByValue(staticSectorSection)].index);
                            }
                        }
                    }
                }
            }
            // On reaching the section that starts at sectorIndex, it opens the zone, shows the
            // host section's map icon and, if this is not section 0, recurses. For example, a call
            // with 5 that matches at i = 2 calls itself with 4, which scans again from section 0.
            if (currentSectionSectorIndex == sectorIndex)
            {
                DecalLodController.ActiveController.OpenZoneAroundPlayerShip();
                gameSession.hostSection.SectionData.currentSpaceSector.mapData.SetMapicon(true);

                if (i != 0)
                    LoadUntilSectorIsInLocalSection(sectorIndex - 1);
                
                break;
            }
        }
    }
    

    /// <summary>
    /// Removes the handlers added in LoadPreservedData, so gameSession must have been set by then.
    /// </summary>
    public void OnDestroy()
    {
        gameSession.onNextSectionSwitch -= OnSectionChange;
        gameSession.onCurrentSectionSwitch -= OnSectionChange;
        gameSession.onSectorEntered -= SectorEntered;
    }
}
