/*
 * Holds one running objective: its state, data asset, runtime classifiers, missions, sectors and
 * rewards. SetState moves it into Ongoing, Abandoned or Waiting, driving the main mission, the
 * sectors' patrol spawners and the session's encounter and objective lists, and then raises
 * OnObjectiveStateChanged. Sector roles are positions in ObjectiveSectors. The runtime lists and
 * references are NonSerialized and JsonIgnore, so they must be filled before SetState, the sector
 * properties or the add methods are used. GetValidDonutPositionAroundPlayerShip and
 * ObjectiveCompleted read the player ship and loadout from the session.
 */
using SYSALIN.Game.Missions;
using SYSALIN.Rewards;
using SYSALIN.Space;
using ResourceAssets;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client.Player.Interactions;
using System.Runtime.CompilerServices;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using Newtonsoft.Json;
using SYSALIN.Client.Player;
using SYSALIN.Client.Utils;
using Gameplay.Tags;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The values from Undiscovered on are the tally cards' states; Failed, Complete and NoState
    /// name Abandoned, Completed and None.
    /// </summary>
    [System.Serializable]
    public enum ObjectiveState
    {
        NotStarted,
        Ongoing,
        Waiting,
        Completed,
        Abandoned,
        INACTIVE,
        Reveal,
        Target,
        Ready,
        None,
        DEBUG,
        Undiscovered,
        /// <summary>
        /// Failed takes Abandoned's value 4, and the members after it count on from there. Ignored
        /// 5, Defeated 6, GroupDefeated 7 and Alien 8 share values with INACTIVE, Reveal, Target
        /// and Ready. After Complete = 3, Counted is 4 and Uncompleted is 5, and after NoState = 9,
        /// Objective is 10 like DEBUG. Members with equal values are the same state to switches and
        /// comparisons.
        /// </summary>
        Failed = Abandoned,
        Ignored,
        Defeated,
        GroupDefeated,
        Alien,
        Complete = Completed,
        Counted,
        Uncompleted,
        NoState = None,
        Objective
    }

    [System.Serializable]
    public partial class Objective : BaseScenario, IScenario
    {
        public ObjectiveState State;

        [NonSerialized]
        [JsonIgnore]
        public ObjectiveData Asset;

        /// <summary>
        /// The name of the objective's data asset.
        /// </summary>
        public string name => Asset != null ? Asset.name : string.Empty;

        /// <summary>
        /// The sector twists running with this objective.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        public List<SYSALIN.Client.Quests.SectorTwists.SectorTwist> Twists = new List<SYSALIN.Client.Quests.SectorTwists.SectorTwist>();

        [NonSerialized]
        [JsonIgnore]
        public List<GameSessionSector> ObjectiveSectors;

        [NonSerialized]
        [JsonIgnore]
        public List<Classifier> Classifiers;

        [NonSerialized]
        [JsonIgnore]
        public List<Mission> ObjectiveMissions;

        public List<Mission> Missions { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObjectiveMissions; } }
        public List<GameSessionSector> Sectors { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObjectiveSectors; } }

        [NonSerialized]
        [JsonIgnore]
        public List<RewardModel> RewardsGiven;

        [NonSerialized]
        [JsonIgnore]
        public CraftableItemRef CompletionDrop;

        [NonSerialized]
        [JsonIgnore]
        public int CompletionDropQuantity;

        [NonSerialized]
        [JsonIgnore]
        public ContextInfo ObjectiveInfo;
        /// <summary>
        /// Sector slots are fixed by index: 0 is staging, 1 is primary and the last is off-world.
        /// Example: with three sectors these are 0, 1 and 2, while with two, PrimarySector and
        /// OffWorldSector are the same slot. Too few entries make the getter throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public GameSessionSector StagingSector { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObjectiveSectors[0]; } }

        /// <summary>
        /// The setter throws on null and then replaces the last slot.
        /// </summary>
        [JsonIgnore]
        public GameSessionSector OffWorldSector { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObjectiveSectors[^1];  } [MethodImpl(MethodImplOptions.NoInlining)] set { SYSALIN.ThrowHelper.ThrowIfNull(value, "OffWorldSector"); ObjectiveSectors[^1] = value; } }
        [JsonIgnore]
        public GameSessionSector PrimarySector { [MethodImpl(MethodImplOptions.NoInlining)] get { return ObjectiveSectors[1]; } [MethodImpl(MethodImplOptions.NoInlining)] set { SYSALIN.ThrowHelper.ThrowIfNull(value, "PrimarySector"); ObjectiveSectors[1] = value; } }
        /// <summary>
        /// Matches by mission asset name. Returns null when none matches and throws
        /// InvalidOperationException when two missions share the main mission's name.
        /// </summary>
        public Mission MainMission { [MethodImpl(MethodImplOptions.NoInlining)] get { return Missions.SingleOrDefault(m => m.Asset.name == Asset.mainMission.name); } }

        [NonSerialized]
        [JsonIgnore]
        public float totalRawDamageTakenAtObjectiveStart;

        /// <summary>
        /// The PrimarySector and OffWorldSector properties read and write ObjectiveSectors, not
        /// these fields, so setting one does not change the other.
        /// </summary>
        public GameSessionSector primarySector;

        public GameSessionSector offWorldSector;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ObjectiveCompleted()
        {
            // Nothing happens without a loadout or a CompletionDrop.
            PlayerLoadout playerLoadout = CrewGame.Instance.Session.playerLoadout;
            if (playerLoadout == null)
                return;

            if (CompletionDrop != null)
            {
                for (int i = 0; i < playerLoadout.ShipInventory.inventory.Slots.Length; i++)
                {
                    InventorySlot inventorySlot = playerLoadout.ShipInventory.inventory.Slots[i];
                    if (inventorySlot != null)
                    {
                        if (inventorySlot.Item.Id != null)
                        {
                            // The tag is added once per matching slot, so two slots holding the
                            // drop call AddTag twice.
                            if (inventorySlot.Item.Id == CompletionDrop.Id)
                            {
                                PersistentTagManager.AddTag(CompletionDrop.CraftTagRef.Value);
                            }
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnityEngine.Vector3 GetValidDonutPositionAroundPlayerShip(UnityEngine.Vector3 worldPosition, float minRange = 250f, float maxRange = 500f, int iterations = 10)
        {
            // worldPosition is returned unchanged when there is no valid ship or sector, and it is
            // also the fallback when every attempt fails in combat. Candidates are centred on the
            // ship, not on worldPosition.
            if (!SessionProvider.IsPlayerShipValid())
                return worldPosition;

            GameSessionSector playerShipSector = CrewGame.Instance.Session.ContextSector?.Sector;
            if (SessionProvider.IsPlayerShipValid())
                playerShipSector = SessionProvider.PlayerShip.ContextSector?.Sector;

            if (playerShipSector == null)
                return worldPosition;

            GameStartupConfiguration gameStartupConfiguration = CrewGame.Instance.GameManager.GameStartupConfiguration;

            Vector3 validPos = worldPosition;
            float radius = 0;

            // Try positions until we find one that is valid for our game state
            for (int i = 0; i < iterations; i++)
            {
                Vector3 potentialPos = SectorBoundaryExtensions.GeneratePositionInDonutWithChecks(SessionProvider.PlayerShip.ObjData.transform.position, out radius, minRange, maxRange, playerShipSector);

                // Outside the Combat flow state the first candidate is taken. In combat, up to
                // iterations candidates are drawn and the first outside the encounter safe-zone
                // radius wins. Example: with the default 10, ten candidates all inside an
                // encounter leave worldPosition as the result.
                if (!gameStartupConfiguration.UsingFlowState(FlowStates.Combat, true))
                {
                    validPos = potentialPos;
                    break;
                }

                if (gameStartupConfiguration.UsingFlowState(FlowStates.Combat, true))
                {
                    // Check if position is within combat volume
                    if (!GameSessionSector.Sector.IsPositionInEncounter(playerShipSector, potentialPos, ShipConstants.COMBAT_SAFE_ZONE_RADIUS))
                    {
                        validPos = potentialPos;
                        break;
                    }
                }
            }

            return validPos;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetState(ObjectiveState newState, bool activeStatusChange)
        {
            // Setting the current state again does nothing and raises no event.
            if (State == newState)
                return;

            switch (newState)
            {
                case ObjectiveState.Ongoing:
                    // MainMission must resolve to a mission here. When activeStatusChange is true,
                    // registering the encounter for PrimarySector is skipped.
                    MainMission.StartMission();
                    OffWorldSector.InitializePatrolSpawners();
                    if (!activeStatusChange)
                        CrewGame.Instance.Session.WorldEncounter.AddEncounter(this, PrimarySector);

                    break;

                case ObjectiveState.Abandoned:
                    // The objective is removed from the session first. Each sector whose
                    // JumpCancelled returns true then makes the session assign a staging sector
                    // again.
                    CrewGame.Instance.Session.RemoveObjective(this, 0);
                    // Return all objective sectors
                    for (int j = 0; j < ObjectiveSectors.Count; j++)
                    {
                        GameSessionSector gameSessionSector = ObjectiveSectors[j];
                        if (gameSessionSector != null)
                        {
                            if (gameSessionSector.JumpCancelled())
                            {
                                CrewGame.Instance.Session.AssignStagingSector(this);
                            }
                        }
                    }

                    OffWorldSector.InitializePatrolSpawners();
                    CrewGame.Instance.Session.WorldEncounter.RemoveEncounter(this);
                    break;

                case ObjectiveState.Waiting:
                {
                    OffWorldSector.InitializePatrolSpawners();
                    foreach (GameSessionSector sector in ObjectiveSectors)
                    {
                        if (sector != null)
                        {
                            sector.JumpCancelled();
                        }
                    }
                    break;
                }

                default:
                    // Any other state, including Completed, throws and leaves State unchanged.
                    // Aliases with the value of a handled state, such as Failed or Counted, take
                    // that state's branch.
                    throw new ArgumentOutOfRangeException(nameof(newState), newState, null);
            }

            State = newState;
            // The event fires only after State holds the new value.
            OnObjectiveStateChanged?.Invoke(this, newState);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddReward(RewardModel reward)
        {
            // AddReward and UnlockXPReward both only append, so duplicates are kept; RewardsGiven
            // must already exist.
            RewardsGiven.Add(reward);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnlockXPReward(RewardModel rewardModel)
        {
            RewardsGiven.Add(rewardModel);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<IQuestLogic> GetAllLogic()
        {
            // Returns a new list, so changes to it do not touch Classifiers.
            return this.Classifiers.ToList<IQuestLogic>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddClassifiersData(params ClassifierData[] classifiersData)
        {
            foreach (ClassifierData classifierData in classifiersData)
            {
                // Each entry goes into both the asset's list and the runtime Classifiers list,
                // keeping them parallel. The asset's own list is changed, not a copy.
                Asset.classifiers.Add(classifierData);
                Classifiers.Add(classifierData.classifier);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddClassifiersData(List<ClassifierData> classifiersData)
        {
            for (int i = 0; i < classifiersData.Count; i++)
            {
                ClassifierData classifierData = classifiersData[i];
                Asset.classifiers.Add(classifierData);
                Classifiers.Add(classifierData.classifier);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Asset must be set, because its name is read directly; null collections appear as
            // null in the output.
            return new
            {
                State = State,
                Asset = ObjectiveLogging.PrepareArtifacts(Asset.name, false),
                Classifiers = (Classifiers == null) ? null : Classifiers.Select(classifier => classifier.Id),
                ObjectiveSectors = (ObjectiveSectors == null) ? null : (from x in ObjectiveSectors
                                                                        select (x != null) ? x.ToString() : null),
                RewardsGiven = (RewardsGiven == null) ? null : RewardsGiven.Select(rewardModel => rewardModel.assetReference),
            }.JsonPretty();
        }
    }
}
