/*
 * Builds the tally data when the end-of-mission scene starts and passes it to
 * TallyScreenUIController.Show. Start takes the objective cards from one of three places: an
 * endless quest's completed objectives, survivor-mode sector completions filtered by the quest's
 * completion type, or every discovered completion of every sector. Bonus alloy, biomass and
 * mutator cards are then appended. The XP of all card rewards is summed into debugResults and
 * TribeSessionManager.RunExpTotal, and the fixed XP source list is built before Show is called.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.UserData;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios;
using SYSALIN.Network;
using SYSALIN.Rewards;
using Client;
using Client.Player.Interactions;
using Gameplay.Quests;
using Newtonsoft.Json;
using UnityEngine;

using UnityEngine.Serialization;
using Ship = TribeBase.Ship;

public class TallyStarter : MonoBehaviour
{
    public static int DEBUG_DUPLICATE_COMPLETED_OBJECTIVES = 0;
    
    [SerializeField]
    public List<TallyScreenCardData> objectives;

    [FormerlySerializedAs("results")]
    [SerializeField]
    public Results debugResults;

    [SerializeField]
    public List<XPSource> xpSources;

    [SerializeField]
    public ContextInfo bonusAlloysContextInfo,
        bonusBiomassContextInfo;

    /// <summary>
    /// The values are summed into the single mutator bonus card; the keys play no part in that sum.
    /// </summary>
    public Dictionary<GUIDUnion, int> MutatorEXPs = new();

    /// <summary>
    /// Waits one frame before reading session state.
    /// </summary>
    public IEnumerator Start()
    {
        yield return 0;

        if (!SessionManager.TryGetInstance(out SessionManager sessionManager))
        {
            // Without a SessionManager, the serialized objectives list is kept and the rest of
            // Start still runs.
            Debug.LogError($"Unable to get SessionManager instance! that sucks!");
        }
        else if (sessionManager.Sector is EndlessSector endlessSector)
        {
            EndlessQuest endlessQuest = null;

            // If the sector has no assigned quest, the store is searched by the sector's seed. The
            // null check below covers a quest that neither lookup found, giving an empty list.
            if (!sessionManager.Sector.TryGetAssignedQuest(out EndlessQuest quest))
            {
                Debug.LogError($"Unable to find EndlessQuest for Sector! trying to retrieve it via EndlessQuestStore");

                if (
                    !EndlessQuestStore.TryGetInstance(out EndlessQuestStore endlessQuestStore)
                    || !endlessQuestStore.EndlessQuests.TryGetValue(endlessSector.seed, out quest)
                )
                {
                    Debug.LogError($"Unable to find EndlessQuest via EndlessQuestStore!");
                }
            }

            endlessQuest = quest;

            if (endlessQuest == null)
            {
                objectives = new List<TallyScreenCardData>();
            }
            else
            {
                // Missing tally info is fetched and applied to the sector before any cards are
                // built from the quest.
                if (endlessQuest.IsMissingTallyInfo())
                {
                    yield return endlessQuest.PopulateTallyInfoRoutine();
                    endlessQuest.ApplyTallyInfoToSector(endlessSector);
                }

                objectives = GetTallyScreenCardDatas(endlessQuest);
            }
            // Every endless run is recorded as a HubWin, so the screen shows it as a win.
            debugResults.Result = QuestResult.HubWin;
        }
        else if (SessionInfo.Quest.questType == QuestType.Survivor)
        {
            // sessionManager is set here, because this branch is reached only after TryGetInstance
            // succeeded.
            objectives = GetTallyScreenCardDatasSurvivor(sessionManager.Sector.GetAssignedQuest());

        }
        else
        {
            objectives = new List<TallyScreenCardData>();

            foreach (var sector in Ship.ActiveScene.SectorData.sectors)
            {
                foreach (var completion_info in sector.CompletionInfo)
                {
                    var info = AddCompletedObjectiveCard(sector, completion_info);
                    // Undiscovered completions are dropped. Every other state gets a card, failed
                    // and ignored included.
                    if (info.status == ObjectiveState.Undiscovered)
                        continue;
                    objectives.Add(info);
                }
            }
        }

        // Bonus cards are added after the objective cards, so they appear last in the tally
        // sequence, and the mutator card is always the final one.
        AddAlloysBiomassBonus(ref objectives);
        AddMutatorBonus(ref objectives);

        debugResults.XP = 0;
        // Only rewards that implement IGiveRewardExp add to the XP total. Sector cards have empty
        // reward lists, so they add nothing.
        foreach (TallyScreenCardData objective in objectives)
        {
            foreach (var reward in objective.rewards)
            {
                if (reward is IGiveRewardExp ig)
                    debugResults.XP += ig.GetRewardExp();
            }
        }

        // OnFinishClicked later grants this total through the XP controller.
        TribeSessionManager.Instance.RunExpTotal = debugResults.XP;
        // Rank is fixed at 1, and the favor rank comes from tribe points.
        debugResults.Rank = 1;
        debugResults.FavorRank = MultiplayerConstants.GetFavorLevelFromTribePoints();
        xpSources = GetXPSources(objectives);
        // One more frame passes before Show is called.
        yield return null;
        GetComponent<TallyScreenUIController>()
            .Show(this.objectives, this.debugResults, this.xpSources);
    }

    public List<TallyScreenCardData> GetTallyScreenCardDatasSurvivor(Quest survivorQuest)
    {
        var tallyScreenCardDatas = new List<TallyScreenCardData>();
        var completionType = MissionCompletionType.Completion;

        // With neither property present, the type stays Completion. If both are present,
        // DefeatAllInstigators wins because it is checked last.
        if (
            survivorQuest
                .GeneralProperties
                .Find(p => p.Property == GeneralProperty.DefeatAllEnemies) != null
        )
            completionType = MissionCompletionType.DefeatAllEnemies;

        if (
            survivorQuest
                .GeneralProperties
                .Find(p => p.Property == GeneralProperty.DefeatAllInstigators) != null
        )
            completionType = MissionCompletionType.DefeatAllInstigators;

        foreach (var sector in Ship.ActiveScene.SectorData.sectors)
        {
            foreach (var completionInfo in sector.CompletionInfo)
            {
                // Only completions of the chosen type are considered, and undiscovered ones are
                // then dropped as in Start.
                if (completionInfo.MissionCompletionType != completionType)
                    continue;

                var info = AddCompletedObjectiveCard(sector, completionInfo);
                if (info.status == ObjectiveState.Undiscovered)
                    continue;
                tallyScreenCardDatas.Add(info);
            }
        }

        return tallyScreenCardDatas;
    }

    public void AddAlloysBiomassBonus(ref List<TallyScreenCardData> objs)
    {
        var bonusAlloysRewards = bonusAlloysContextInfo.Rewards;
        if (bonusAlloysRewards != null)
        {
            foreach (var interactionReward in bonusAlloysRewards)
            {
                // A reward with an unassigned mapping or no resolvable RewardModel is skipped and
                // gets no card.
                if (
                    interactionReward.GUIDMapping.IsUnassigned()
                    || !interactionReward.GUIDMapping.TryGetRewardModel(
                        out RewardModel rewardModel
                    )
                )
                    continue;

                // Each resolved reward gets its own card, so three alloy rewards produce three
                // alloy cards. playerRank -2 differs from the 1 used on sector and endless cards.
                var bonusAlloysCardData = new TallyScreenCardData()
                {
                    reward = VisualProperties.RewardType.Alloys,
                    rewards = new()
                    {
                        rewardModel,
                    },
                    playerName = VisualProperties.RewardType.Alloys.ToString(),
                    title = VisualProperties.RewardType.Alloys.ToString(),
                    status = ObjectiveState.Alien,
                    playerRank = -2,
                };

                objs.Add(bonusAlloysCardData);
            }
        }

        var bonusBiomassRewards = bonusBiomassContextInfo.Rewards;
        if (bonusBiomassRewards != null)
        {
            foreach (var interactionReward in bonusBiomassRewards)
            {
                if (
                    interactionReward.GUIDMapping.IsUnassigned()
                    || !interactionReward.GUIDMapping.TryGetRewardModel(
                        out RewardModel rewardModel
                    )
                )
                    continue;

                // Biomass rewards are tagged with the Attachment reward type, not a biomass one.
                var bonusBiomassCardData = new TallyScreenCardData()
                {
                    reward = VisualProperties.RewardType.Attachment,
                    rewards = new()
                    {
                        rewardModel,
                    },
                    playerName = VisualProperties.RewardType.Attachment.ToString(),
                    title = VisualProperties.RewardType.Attachment.ToString(),
                    status = ObjectiveState.Alien,
                    playerRank = -2,
                };

                objs.Add(bonusBiomassCardData);
            }
        }
    }

    public void AddToMutatorRewards(RewardModel rewardModel)
    {
        if (rewardModel == null)
            return;
        // Mutator rewards join the alloy bonus list. They appear as alloy cards only if they are
        // added before Start reaches AddAlloysBiomassBonus.
        bonusAlloysContextInfo.Rewards.Add(new InteractionReward(rewardModel));
    }

    public void AddMutatorBonus(ref List<TallyScreenCardData> objs)
    {
        // Exactly one mutator card is always added, with amount 0 when MutatorEXPs is empty. Two
        // entries of 50 and 25 give 75.
        var mutatorBonusCardData = new TallyScreenCardData()
        {
            reward = VisualProperties.RewardType.XP,
            rewards = new()
            {
                new XPModel()
                {
                    amount = MutatorEXPs.Select(x => x.Value).Sum(),
                }
            },
            playerName = VisualProperties.RewardType.XP.ToString(),
            title = "Mutator Bonus",
            status = ObjectiveState.Defeated,
            playerRank = -2,
        };

        objs.Add(mutatorBonusCardData);
    }

    public List<TallyScreenCardData> GetTallyScreenCardDatas(EndlessQuest eq)
    {
        var tallyScreenCardDatas = new List<TallyScreenCardData>();
        // One card is made per completed objective in the quest, in the dictionary's value order.
        foreach (var objCompletion in eq.ObjectivesCompleted.Values)
        {
            var info = new TallyScreenCardData()
            {
                rewards = new List<RewardModel>(),
                playerRank = 1,
                itReward = 12,
                status = ConvertEndlessCompletionStatus(objCompletion.CompletionStatus),
                title = objCompletion.DisplayInformation.Name,
            };

            if (eq.MissionCompletionProperty == MissionCompletionType.DefeatAllEnemies)
            {
                // The XP comes from the difficulty row of the endless XP table. DefeatAllEnemies
                // missions use the ENEMY column; all other missions use the SIP column.
                info
                    .rewards
                    .Add(
                        new XPModel()
                        {
                            amount = EndlessQuest.ENDLESS_EXP_BY_DIFFICULTY[
                                eq.Difficulty
                            ]
                                [DIRE_INDEX.ENEMY],
                        }
                    );
                info.reward = VisualProperties.RewardType.XP;
            }
            else
            {
                info
                    .rewards
                    .Add(
                        new XPModel()
                        {
                            amount = EndlessQuest.ENDLESS_EXP_BY_DIFFICULTY[
                                eq.Difficulty
                            ]
                                [DIRE_INDEX.SIP],
                        }
                    );
                info.reward = VisualProperties.RewardType.XP;
            }

            // When no localization guid can be recovered from the name, a warning is logged and
            // the card keeps only its plain title.
            var (success, titleGuid) = objCompletion.DisplayInformation.Name.RetrieveLocalizationGuidFromPath();
            if (success)
                info.titleGuid = titleGuid;
            else
                Debug.LogWarning(
                    $"Not able to identify Guid for completed card titled {objCompletion.DisplayInformation.Name}"
                );

            tallyScreenCardDatas.Add(info);
        }

        return tallyScreenCardDatas;
    }

    public TallyScreenCardData AddCompletedObjectiveCard(
        GameSessionSector sector,
        SectorCompletionInfo info
    )
    {
        var card = new TallyScreenCardData();
        card.title = sector.RoomTitleLocalized;
        // DefeatAllEnemies cards get a fixed 12. Other cards take the whole seconds spent in the
        // sector, so 95.7 becomes 95.
        card.itReward =
            info.MissionCompletionType == MissionCompletionType.DefeatAllEnemies ? 12
            : (int)info.TimeInSector;
        // Cards built here carry no rewards; only the XP or alloys type label tells them apart.
        card.rewards = new List<RewardModel>();
        card.playerRank = 1;
        card.status = ConvertEndlessCompletionStatus(info.CachedCompletionStatus);
        card.reward =
            info.MissionCompletionType == MissionCompletionType.DefeatAllEnemies
                ? VisualProperties.RewardType.XP
                : VisualProperties.RewardType.Alloys;

        return card;
    }

    public List<XPSource> GetXPSources(
        List<TallyScreenCardData> objs
    )
    {
        // The objective list is not read. Every call returns one source worth 1100 exp.
        var source = new XPSource();
        source.name = "Discord booster bonus";
        source.description = "You are in the discord so we will be nice";
        source.exp = 1100;

        return new List<XPSource>() { source };
    }

    public ObjectiveState ConvertEndlessCompletionStatus(SectorCompletionStatus s)
    {
        // ALIEN and MULTI both map to Alien, and any value not listed becomes NoState.
        return s switch
        {
            SectorCompletionStatus.UNDISCOVERED => ObjectiveState.Undiscovered,
            SectorCompletionStatus.FAILED => ObjectiveState.Failed,
            SectorCompletionStatus.IGNORED => ObjectiveState.Ignored,
            SectorCompletionStatus.DEFEATED => ObjectiveState.Defeated,
            SectorCompletionStatus.ALIEN => ObjectiveState.Alien,
            SectorCompletionStatus.MULTI => ObjectiveState.Alien,
            SectorCompletionStatus.COMPLETED => ObjectiveState.Complete,
            SectorCompletionStatus.COUNTED => ObjectiveState.Counted,
            SectorCompletionStatus.UNCOMPLETED => ObjectiveState.Uncompleted,
            _ => ObjectiveState.NoState
        };
    }
}
