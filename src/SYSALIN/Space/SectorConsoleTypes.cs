using System;
using System.Collections.Generic;
using System.Linq;
using Interactions;
using SYSALIN.Game.Missions;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Modules;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Space
{
    /// <summary>
    /// The sector's physics: the player's ship as a craft and as a cell grid, its computer and
    /// helm, the scenario on hand and the active mission.
    /// </summary>
    public class SectorPhysicsManager : MonoBehaviour
    {
        public static SectorPhysicsManager Instance;

        /// <summary>
        /// The ship the local player flies: the one set here, else the local player's ship.
        /// </summary>
        public SpaceCraft activePlayerShip
        {
            get => _activePlayerShip != null ? _activePlayerShip : PlayerControlledShip.LocalPlayerShip;
            set => _activePlayerShip = value;
        }

        [SerializeField] private SpaceCraft _activePlayerShip;
        public SectorShip playerShip;
        public SpaceCraftConsoleComputer shipComputer;
        public ShipMovement shipMovement;
        public ScenarioGameInterface scenarioGameInterface;
        public SectorMission activeMission;

        public void Awake()
        {
            Instance = this;
        }
    }

    /// <summary>
    /// The sector connection: its core and default sector, where spawns go.
    /// </summary>
    public class SectorConnection : MonoBehaviour
    {
        public static SectorConnection Current;
        public Core SputnikCore = new Core();
        public Dictionary<string, AbstractCloneStarObject> ConnectedObjects = new Dictionary<string, AbstractCloneStarObject>();

        public void Awake()
        {
            Current = this;
        }

        public class Core
        {
            public Sector defaultSector = new Sector();
        }

        /// <summary>
        /// The sector objects are spawned into, with its targets and ships: a spawned object in
        /// space joins the sector the local game is in (<see cref="SectorController.CurrentSector"/>).
        /// </summary>
        public class Sector
        {
            public List<SpaceCraft> activeTargets = new List<SpaceCraft>();
            public List<GameObject> ships = new List<GameObject>();
            public List<AbstractCloneStarObject> Spawned = new List<AbstractCloneStarObject>();

            public void SpawnObject(AbstractCloneStarObject obj)
            {
                Spawned.Add(obj);
                SectorController.CurrentSector?.AddOrbitObject(obj as OrbitObject);
                if (obj.TryGetComponent(out SpaceCraft craft) && !activeTargets.Contains(craft))
                {
                    activeTargets.Add(craft);
                }
            }

            /// <summary>
            /// Spawns the object for every client: in a room, over the network by its asset id
            /// into the current sector; else (or when the id names no prefab) here only.
            /// </summary>
            public void SpawnObjectEverywhere(AbstractCloneStarObject obj, Vector3 position)
            {
                var sector = SectorController.CurrentSector;
                AbstractCloneStarObject spawned = sector != null && Photon.Pun.PhotonNetwork.InRoom
                    ? sector.SpawnCompoundAtPosition(obj.GetGuid(), position, Quaternion.identity, true)
                    : null;
                if (spawned == null)
                {
                    spawned = UnityEngine.Object.Instantiate(obj, position, Quaternion.identity);
                }
                SpawnObject(spawned);
            }
        }
    }

    /// <summary>
    /// The planet system: the active orbit and the defect systems of its ships.
    /// </summary>
    public class PlanetSystem : MonoBehaviour
    {
        public static PlanetSystem Instance;
        public ActiveOrbit activeOrbit = new ActiveOrbit();
        public List<DefectShipSystem> defectShipSystems = new List<DefectShipSystem>();

        public void Awake()
        {
            Instance = this;
        }

        public class ActiveOrbit
        {
            public List<SpaceCraft> fullyChildren = new List<SpaceCraft>();
            public List<SpaceCraft> allChildren = new List<SpaceCraft>();
        }
    }

    /// <summary>
    /// What a craft is as a target: its faction and identity.
    /// </summary>
    public class OrbitTarget : MonoBehaviour
    {
        public FactionData FactionData => TryGetComponent(out SpaceCraft craft) ? craft.FactionData : new FactionData();

        public GUIDUnion GUID => TryGetComponent(out AbstractCloneStarObject obj) ? obj.GetGuid() : default;
    }

    public class Orbitable : MonoBehaviour
    {
        public GameObject display;
        public bool AutomaticOrbit = true;
        public Orbitor Orbiting;

        public void TryStopAutomaticOrbit(object access) => AutomaticOrbit = false;

        public void TryOrbit(Orbitor orbitor, object access) => Orbiting = orbitor;
    }

    public class Orbitor : MonoBehaviour
    {
        public Orbitable orbitable;
        public Transform referenceTransform;
    }

    /// <summary>
    /// A sector's mission: its behaviours, progress and the events the console raises.
    /// </summary>
    public class SectorMission : MonoBehaviour
    {
        public static UnityEvent<object> onInteractionEvent = new UnityEvent<object>();
        public static UnityEvent<object> onCompleteObjective = new UnityEvent<object>();
        public UnityEvent<object> onCloseMission = new UnityEvent<object>();
        public MissionSystem.Core.MissionType MissionType;
        public List<MissionBehaviour> Behaviours = new List<MissionBehaviour>();
        public FlyToTargetTask FlyToTarget = new FlyToTargetTask();
        public int Progress;
        public int Completed;
        public bool Cancelled;
        public static readonly List<object> CompletedTallies = new List<object>();

        public static void InteractCurrentObjective()
        {
            var mission = MissionsManager.Instance != null ? MissionsManager.Instance.ActiveMission : null;
            if (mission != null)
            {
                mission.OnObjectiveComplete();
            }
        }

        public static void CurrentMissionComplete(object invoker, SectorMissionData data, object tally)
        {
            CompletedTallies.Add(tally);
        }

        public void RoleplayProgress() => Progress++;

        public void AddComplete() => Completed++;

        public void Complete() => Completed++;

        public void Cancel() => Cancelled = true;

        public void OnObjectiveComplete() => Completed++;

        public void TriggerInteractableEvent(string eventName)
        {
            foreach (var b in Behaviours)
            {
                if (b is MissionInteractionEventTask t)
                {
                    t.TriggerEvent(eventName);
                }
            }
        }

        public class SectorMissionData
        {
            public string objectiveCompleteText;
        }
    }

    public class FlyToTargetTask
    {
        public bool destinationReached;
    }

    /// <summary>
    /// The missions of the session: the active one, the party's state.
    /// </summary>
    public class MissionsManager : MonoBehaviour
    {
        public static MissionsManager Instance;
        public static string VoidTransitionMission = "VoidTransition";
        public SectorMission ActiveMission;
        public PartyStateType partyState;
        public List<SectorMission> Available = new List<SectorMission>();

        public void Awake()
        {
            Instance = this;
        }

        public SectorMission FindAvailableMission(string missionName, bool includeActive) =>
            Available.FirstOrDefault(m => m.name == missionName && (includeActive || m != ActiveMission));

        public static MainFrameProfile GetCurrentMissionTallyData(out int count)
        {
            count = SectorMission.CompletedTallies.Count;
            return MainFrameProfile.Current;
        }

        public enum PartyStateType
        {
            Offline,
            Online
        }
    }

    /// <summary>
    /// The profile entry of the current mission's tally.
    /// </summary>
    public class MainFrameProfile
    {
        public static MainFrameProfile Current = new MainFrameProfile();
        public int playerID;
        public string displayName = "";
        public string[] recordData = { "", "", "" };
        public string achievementCategory = "";
        public string availableDailyObjective = "";
        public string dailyObjectiveRewarded = "";
        public string timestampDailyObjective = "";
    }

    public class ScenarioGameInterface : MonoBehaviour
    {
        public List<ScenarioDoor> doors = new List<ScenarioDoor>();
    }

    public class ScenarioDoor
    {
        public LongPressSwitchClicker SwitchClicker;
    }

    public class SpaceBuildBox : MonoBehaviour
    {
        public CompositeWeaponBuildBox compositeWeapon;
        public List<CompositeWeaponBuildBox> compositeWeapons = new List<CompositeWeaponBuildBox>();
        public List<object> Added = new List<object>();

        public CompositeWeaponBuildBox AddTo(CompositeWeaponBuildBox box)
        {
            Added.Add(box);
            return box;
        }

        public CompositeWeaponBuildBox AddTo(ResourceAssets.CompositeWeaponDataRef data)
        {
            Added.Add(data);
            return compositeWeapons.FirstOrDefault();
        }
    }

    public static class SpaceCrafts
    {
        public enum HitType
        {
            Collision,
            Laser
        }
    }

    public static class SectorGravityManager
    {
        public static float Gravity;
    }

    public static class DirectionalGravityController
    {
        public const float MaxValue = 1f;
    }

    public enum EngineState
    {
        Idle,
        ForwardThrust
    }
}
