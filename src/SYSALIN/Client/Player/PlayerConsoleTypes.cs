/*
 * Defines the player-side types that console and debug commands act on, most of them plain holders
 * of fields. Damage flows from DamageSceneManager's evaluateDamageEvent into Evaluate, through the
 * unpaused matching resistances, and on to HealthBase, which forwards it to the
 * CustomCharacterHealth on its object. Experience, loadout and premium currency changes reach the
 * player profile only when PlayerProfile.Instance exists. Much state is static and shared:
 * registries and logs in static lists, scene singletons assigned in Awake (null until their object
 * awakes), and per-type service maps that create each entry on first request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Damage;
using Gameplay.Utilities;
using ResourceAssets;
using SYSALIN.Space;
using SYSALIN.Client.Combat;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// Log lines that are also kept for the cloud log, with the object they concern.
    /// </summary>
    public static class CloudPrinter
    {
        public static bool enableLogging = true;
        public static bool showOnlyProgressReleated;
        /// <summary>
        /// Every line from Log and LogWithCloud is appended here in call order; nothing in this
        /// class removes entries.
        /// </summary>
        public static readonly List<string> CloudLog = new List<string>();

        public static void Log(string message)
        {
            CloudLog.Add(message);
            Debug.Log(message);
        }

        public static void LogWithCloud(UnityEngine.Object context, string message, params object[] args)
        {
            // Builds the line as the context's name, a colon and the message, then the arguments
            // joined by spaces: context "Ship", message "docked" and args 3 and "ok" give "Ship:
            // docked 3 ok"; a null context drops the prefix.
            var line = (context != null ? context.name + ": " : "") + message;
            // Null or empty args add nothing, so no trailing space is appended.
            if (args != null && args.Length > 0)
            {
                line += " " + string.Join(" ", args);
            }
            CloudLog.Add(line);
            // Passing the context lets the Unity console highlight that object when the entry is
            // selected.
            Debug.Log(line, context);
        }
    }

    /// <summary>
    /// The player's health as the debug damage commands reach it: the player's
    /// <see cref="CustomCharacterHealth"/> on the same object.
    /// </summary>
    public class HealthBase : MonoBehaviour
    {
        public bool enableDamageSpring = true;

        /// <summary>
        /// Looked up on every access, so health, maxHealth and Damage all require a
        /// CustomCharacterHealth on this same GameObject.
        /// </summary>
        public CustomCharacterHealth Health => GetComponent<CustomCharacterHealth>();

        public float health
        {
            get => Health.currentHealth;
            // Writes the value as given; nothing here clamps it to the maximum or to zero.
            set => Health.currentHealth = value;
        }

        /// <summary>
        /// The health attribute's maximum; a maximum of none (a manager without stats) leaves it.
        /// </summary>
        public float maxHealth
        {
            get => Health.maxHealth;
            set
            {
                // A value of zero or less is ignored, as is a missing attribute, so setting
                // maxHealth to 0 leaves the maximum unchanged; the getter reads Health.maxHealth
                // rather than the attribute.
                if (value > 0f && Health.CharacterAttribute != null)
                {
                    Health.CharacterAttribute.MaxValue = value;
                }
            }
        }

        /// <summary>
        /// Takes the damage off the player's health, which lets the player die of it.
        /// </summary>
        public void Damage(float amount) => Health.ApplyRawDamage(amount, null);
    }

    public class CharacterATK : MonoBehaviour
    {
        public float rangedDamage;
    }

    public class DeathSequence : MonoBehaviour
    {
    }

    /// <summary>
    /// Runs the player's damage: a hit goes through <see cref="evaluateDamageEvent"/>, which
    /// takes the resisted amount off the player's health.
    /// </summary>
    public class DamageSceneManager : MonoBehaviour
    {
        /// <summary>
        /// Evaluate walks this list on every hit, so adding, pausing or re-rating an entry changes
        /// the next hit's damage.
        /// </summary>
        public ResistanceComponent RegisteredPlayerResistanceComponent = new ResistanceComponent();
        public UnityEvent<EvaluateDamage> evaluateDamageEvent = new UnityEvent<EvaluateDamage>();
        public object playerDefenseTypeResourceData;
        public DefenseType DefenseType;

        public void Awake()
        {
            // Until Awake runs, invoking evaluateDamageEvent reaches no listener and no damage is
            // applied.
            evaluateDamageEvent.AddListener(Evaluate);
        }

        /// <summary>
        /// Takes the damage off the player's health, less the rating of running resistances of
        /// the hit's damage type.
        /// </summary>
        public void Evaluate(EvaluateDamage e)
        {
            var amount = e.Info.damageAmount;
            // Each unpaused resistance whose type equals the hit's damage type subtracts its
            // rating in turn, clamped at zero after each step: a 30-point hit against ratings 10
            // and 25 becomes 20, then 0. Types are compared with ==.
            foreach (var r in RegisteredPlayerResistanceComponent.ResistanceAttributes)
            {
                if (!r.Paused && r.resistanceType.Type == e.Info.damageType)
                {
                    amount = Mathf.Max(0f, amount - r.Rating);
                }
            }
            // The health is looked up in this manager's own hierarchy: first the object and its
            // parents, then its children including inactive ones. When no HealthBase is found, the
            // hit changes nothing.
            var health = GetComponentInParent<HealthBase>() ?? GetComponentInChildren<HealthBase>(true);
            if (health != null)
            {
                health.Damage(amount);
            }
        }
    }

    public class ResistanceComponent
    {
        public List<ResistanceAttribute> ResistanceAttributes = new List<ResistanceAttribute>();
    }

    /// <summary>
    /// A resistance counts in Evaluate only while Paused is false; Pause and Resume flip that flag,
    /// and ChangeResistanceRating replaces the rating rather than adding to it.
    /// </summary>
    public class ResistanceAttribute
    {
        public ResistanceType resistanceType = new ResistanceType();
        public float Rating;
        public bool Paused;

        public void Pause() => Paused = true;

        public void Resume() => Paused = false;

        public void ChangeResistanceRating(float rating) => Rating = rating;
    }

    public class ResistanceType
    {
        /// <summary>
        /// Compared with the hit's damageType in Evaluate; a null Type matches only hits whose
        /// damage type is also null.
        /// </summary>
        public DamageTypeDef Type;
    }

    /// <summary>
    /// A hit as the damage scene manager evaluates it.
    /// </summary>
    public class EvaluateDamage
    {
        public GULocalActor Target;
        public DamageInfo Info;

        public EvaluateDamage(GULocalActor target, DamageInfo info)
        {
            Target = target;
            Info = info;
        }
    }

    public class GULocalActor : MonoBehaviour
    {
    }

    public class GUPlayer : GULocalActor
    {
    }

    /// <summary>
    /// Who a hit or an event came from.
    /// </summary>
    public class MultiInstigator
    {
        public ActorId Actor;

        public MultiInstigator(ActorId actor)
        {
            Actor = actor;
        }
    }

    public struct ActorId
    {
        public int ClientId;
        public CloneStarActor client;
    }

    public class CloneStarActor
    {
        /// <summary>
        /// Two shared instances told apart by reference; ActorQuery puts LocalActor into every
        /// ActorId it builds.
        /// </summary>
        public static readonly CloneStarActor LocalActor = new CloneStarActor();
        public static readonly CloneStarActor remoteActor = new CloneStarActor();
    }

    public static class ActorQuery
    {
        /// <summary>
        /// ClientId is the local player's Photon actor number, or 0 when PhotonNetwork.LocalPlayer
        /// is null, so 0 also covers the case of no local player.
        /// </summary>
        public static ActorId LocalPlayerActor() => new ActorId
        {
            ClientId = Photon.Pun.PhotonNetwork.LocalPlayer != null ? Photon.Pun.PhotonNetwork.LocalPlayer.ActorNumber : 0,
            client = CloneStarActor.LocalActor
        };
    }

    public class EvaSphereFinder : MonoBehaviour
    {
        public GameObject sphere;
    }

    /// <summary>
    /// The character's movement body (teleport commands set its position).
    /// </summary>
    public class PlayerMovement : MonoBehaviour
    {
        /// <summary>
        /// Claimed by the first PlayerMovement to awake; later ones leave it alone. A destroyed
        /// holder compares equal to null under Unity's check, so the next Awake can take the slot
        /// over.
        /// </summary>
        public static PlayerMovement LocalPlayer;
        public object InertialBodyInput;

        public void Awake()
        {
            if (LocalPlayer == null)
            {
                LocalPlayer = this;
            }
        }

        public void OverridePosition(Vector3 position, Quaternion rotation)
        {
            // The stored input is cleared before the pose is written; world position and rotation
            // are then set directly on the transform.
            InertialBodyInput = null;
            transform.position = position;
            transform.rotation = rotation;
        }
    }

    public class TestPlayerMovement : MonoBehaviour
    {
        public float ForceMultiplier = 1f;

        public void SubscribeToInputManager()
        {
            InputManager.Add(this);
        }
    }

    public class StandAndLookController : MonoBehaviour
    {
        public UnityEngine.Camera Camera;
        public GameObject Character;
        public GameObject Player;
        public Transform View;
    }

    /// <summary>
    /// The character's aim: camera raycast settings that inertia_test copies.
    /// </summary>
    public class AimController : MonoBehaviour
    {
        public Transform m_Aim;
        public UnityEngine.Camera m_Camera;
        public Vector3 AimObjectPosition;
        public float CameraRaycastBounciness;
        public float CameraRecoil;
        public int FirstRaycastType;
        public float FirstRaycastCameraRadius;
        public LayerMask PrimaryRaycastLayers;
        public float PrimaryRaycastDistance;
        public Quaternion RaycastRotation;
        public float SecondaryRaycastRadius;
        public bool UpdateAimObjectPosition = true;
        public Transform RaycastOrigin;
        public Transform View;
    }

    /// <summary>
    /// A player's manager: selected class, race data, stats, rank and models.
    /// </summary>
    public class UnityPlayerManager : MonoBehaviour
    {
        public int selectedIndex;
        public ClassDef SelectedClassDef = new ClassDef();
        public RaceData RaceData = new RaceData();
        public PlayerStats InitialStats = new PlayerStats();
        public List<GameObject> playerModels = new List<GameObject>();
        public int PlayerRank;

        public void Awake()
        {
            // Destroyed managers compare equal to null in Unity, so they are pruned first; the
            // Contains check keeps a manager from being listed twice.
            PlayerDataRegistry.playerManagers.RemoveAll(m => m == null);
            if (!PlayerDataRegistry.playerManagers.Contains(this))
            {
                PlayerDataRegistry.playerManagers.Add(this);
            }
        }

        public void OnDestroy()
        {
            // Removing on destroy keeps PlayerDataRegistry lookups from returning this manager
            // afterwards.
            PlayerDataRegistry.playerManagers.Remove(this);
        }

        public void CalculatePlayerStats()
        {
            // Only hp is derived: base health 100 and base vitality 20 give 120.
            InitialStats.hp = RaceData.baseHealth + RaceData.baseVitality;
        }

        /// <summary>
        /// Raises the player's rank to <paramref name="rank"/> (never lowers it): the profile
        /// takes the experience that the rank needs.
        /// </summary>
        public void ApplyPlayerRank(int rank)
        {
            // Without a PlayerProfile instance there is no data, and both this method and
            // AddExperience do nothing.
            var data = SYSALIN.Profile.PlayerProfile.Instance != null ? SYSALIN.Profile.PlayerProfile.PlayerData : null;
            // Equal or lower ranks return early, so the rank is never lowered and a repeated
            // request adds nothing.
            if (data == null || rank <= data.Rank)
            {
                return;
            }
            // One more than the rank's experience, as the conversion back can truncate to the rank below.
            AddExperience(SYSALIN.Client.PlayerData.ExperienceFunctions.LevelToExperience(rank) - data.Xp + 1);
            // Mirrors the rank the profile reports after the add, not the requested value.
            PlayerRank = data.Rank;
        }

        /// <summary>
        /// Adds experience to the local profile and claims it.
        /// </summary>
        public void AddExperience(long xp)
        {
            var data = SYSALIN.Profile.PlayerProfile.Instance != null ? SYSALIN.Profile.PlayerProfile.PlayerData : null;
            // Pending experience is claimed only when AddXp returns true.
            if (data != null && data.AddXp(xp))
            {
                data.ClaimPendingXp();
            }
        }

        public void InstantiateLocalModelForMapSelect(bool debug)
        {
            // Parenting with worldPositionStays false keeps the new object's identity local pose,
            // so it sits at this manager's origin; each call adds another model to playerModels.
            var model = new GameObject(debug ? "PlayerModel_Debug" : "PlayerModel");
            model.transform.SetParent(transform, false);
            playerModels.Add(model);
        }

        public void PlayerModelCleanupForMapSelect()
        {
            // Removes the most recently added model; with an empty list LastOrDefault yields null
            // and nothing happens.
            var model = playerModels.LastOrDefault();
            if (model == null)
            {
                return;
            }
            playerModels.Remove(model);
            // Unity's Destroy takes effect at the end of the frame, after the model has already
            // left the list.
            UnityEngine.Object.Destroy(model);
        }
    }

    public class ClassDef
    {
        public AssetName assetName = new AssetName();
    }

    public class RaceData
    {
        public float baseVitality;
        public float baseHealth;
    }

    public static class PlayerDataRegistry
    {
        /// <summary>
        /// Kept in step by UnityPlayerManager's Awake and OnDestroy.
        /// </summary>
        public static readonly List<UnityPlayerManager> playerManagers = new List<UnityPlayerManager>();

        public static bool TryGetByProxy(int viewId, out UnityPlayerManager manager)
        {
            // Each manager's PhotonView is looked up on the manager's object or its parents.
            // Managers without one never match, and the first manager whose view has the given
            // ViewID wins.
            manager = playerManagers.FirstOrDefault(m =>
            {
                var view = m.GetComponentInParent<Photon.Pun.PhotonView>();
                return view != null && view.ViewID == viewId;
            });
            return manager != null;
        }
    }

    /// <summary>
    /// Which mission arc the local player's party is on.
    /// </summary>
    public class PlayerMissions
    {
        public static PlayerMissions Local = new PlayerMissions();
        public bool PilgrimageActive;
        public bool EndlessActive;
    }

    public static class PlayerPropertyUtility
    {
        public static readonly object DefaultPropertyAccesses = new object();
    }

    /// <summary>
    /// The open modals of the UI, found by type.
    /// </summary>
    public class ModalManager : MonoBehaviour
    {
        public static ModalManager Instance;
        public List<InteractableBase> Interactables = new List<InteractableBase>();
        public UIDocument MainUIDocument;
        /// <summary>
        /// FindModal checks this static list first, in insertion order, and returns the first entry
        /// that is a T or derives from it; only when none is found does it search the scene.
        /// </summary>
        public static readonly List<object> Modals = new List<object>();

        public void Awake()
        {
            Instance = this;
        }

        public static T FindModal<T>() where T : class
        {
            foreach (var m in Modals)
            {
                if (m is T t)
                {
                    return t;
                }
            }
            // The as cast gives null when the scene search finds nothing.
            return UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
        }
    }

    /// <summary>
    /// The modal that stays through a transition of <typeparamref name="T"/>, with the player
    /// data it carries.
    /// </summary>
    public class TransitionalModal<T> : MonoBehaviour
    {
        public PlayerDataManager PlayerDataManager = new PlayerDataManager();
        public RepeatingTimer PerodicTimer = new RepeatingTimer();
        public VisualElement Root = new VisualElement();
    }

    public class SceneChange
    {
    }

    public class RepeatingTimer
    {
        public bool IsCurrentlyRunning;
    }

    public class PlayerDataManager
    {
        public EnhancementPlayerSession session = new EnhancementPlayerSession();
        public PlayerEnhancementStats stats = new PlayerEnhancementStats();
        public PlayerEnhancementStats BootAppliedStats = new PlayerEnhancementStats();
        public int Submitted;

        public void ApplyPlayerBaseStats(PlayerEnhancementStats source)
        {
            // Stores the same instance rather than a copy, so later changes made through source
            // also show in BootAppliedStats.
            BootAppliedStats = source;
        }

        public void SubmitToServer()
        {
            Submitted++;
        }
    }

    public class PlayerEnhancementStats
    {
        public ModifiableFloat proficiency = new ModifiableFloat();
        public ModifiableFloat enhancementDurationMultiplier = new ModifiableFloat();
        public ModifiableInt repairSkill = new ModifiableInt();
    }

    public class EnhancementPlayerSession
    {
        public EnhancementGameSession EnhancementSession = new EnhancementGameSession();
        public EnhancementSessionData Data = new EnhancementSessionData();
        private readonly EnhancementDataContainer _container = new EnhancementDataContainer();

        /// <summary>
        /// _container is always a plain EnhancementDataContainer, so this returns it for T equal to
        /// that class and null for any derived T.
        /// </summary>
        public T GetContainer<T>() where T : EnhancementDataContainer => _container as T;
    }

    public class EnhancementSessionData
    {
        public EnhancementMember member = new EnhancementMember();
    }

    public class EnhancementMember
    {
        public EnhancementDataContainer enhancement = new EnhancementDataContainer();
    }

    public class EnhancementDataContainer
    {
        /// <summary>
        /// Slot value marking an enhancement that is counting down: QueueForServerWrite sets it,
        /// HasAnyActive looks for it, and FinishExpired turns it back to 0.
        /// </summary>
        public const int FinishInCountdown = -1;
    }

    /// <summary>
    /// The enhancements a session runs: a queue of slots, each counting down.
    /// </summary>
    public class EnhancementGameSession
    {
        /// <summary>
        /// Counts every slot, whatever its state.
        /// </summary>
        public int EnhancementCount => QueueController.Slots.Count;
        public EnhancementQueueManager QueueController = new EnhancementQueueManager();
        public Dictionary<EnhancementQueueManager.EnhancementStepKey, int> ExpectedArrayStates =
            new Dictionary<EnhancementQueueManager.EnhancementStepKey, int>();

        public bool HasAnyActive() => QueueController.Slots.Any(s => s == EnhancementDataContainer.FinishInCountdown);

        public void FinishExpired(EnhancementDataContainer container)
        {
            // Only the first slot still at FinishInCountdown is cleared, one per call: slots [0,
            // -1, -1] become [0, 0, -1]; with no such slot nothing changes.
            var i = QueueController.Slots.IndexOf(EnhancementDataContainer.FinishInCountdown);
            if (i >= 0)
            {
                QueueController.Slots[i] = 0;
            }
        }

        public class EnhancementQueueManager
        {
            public List<int> Slots = new List<int>();

            /// <summary>
            /// Reads a slot by index; an index outside Slots throws ArgumentOutOfRangeException
            /// from the list.
            /// </summary>
            public int GetArray(int index) => Slots[index];

            public void QueueForServerWrite(EnhancementStepKey key, int checkpoint, float seconds, float multiplier)
            {
                // Only key.array picks the slot, and that slot must already exist in Slots or the
                // list throws.
                Slots[key.array] = EnhancementDataContainer.FinishInCountdown;
            }

            /// <summary>
            /// Used as the key of ExpectedArrayStates, where two keys are equal under the struct's
            /// default field-wise equality of array, asset and type.
            /// </summary>
            public struct EnhancementStepKey
            {
                public int array;
                public EnhancementAsset asset;
                public int type;
            }
        }
    }

    public class EnhancementAsset
    {
        public List<EnhancementManifest> Manifests = new List<EnhancementManifest>();

        /// <summary>
        /// type is used as an index into Manifests, so it must be within the list's range.
        /// </summary>
        public EnhancementManifest FindArrayManifest(int type) => Manifests[type];
    }

    public class EnhancementManifest
    {
        public int requiredCheckpoint;
        public List<EnhancementCheckpoint> checkpoints = new List<EnhancementCheckpoint>();
    }

    public class EnhancementCheckpoint
    {
        public float enhancementTimeSeconds;
    }

    public class LocalPlayerStatPanelModal : MonoBehaviour
    {
        public object localContainer;
    }

    public class PlayerShipDataContainer
    {
        public UnityPlayerManager manager;
    }

    /// <summary>
    /// The main frame's profile and mission record data.
    /// </summary>
    public class MainFrame : MonoBehaviour
    {
        public static MainFrame instance;
        public static int RecentAppliedPilgExpeditionId;
        public static int RecentAppliedPilgSectorId;
        public ComponentContainer InventoryContainer = new ComponentContainer();
        public ComponentContainer shipContainer = new ComponentContainer();
        public List<object> dbInventoryContainer = new List<object>();
        public List<object> dbShipContainer = new List<object>();
        public TransitionalModal<SceneChange> TransitionalModal;
        public static bool FirstMissionCompleted;

        public void Awake()
        {
            // Each awakening MainFrame replaces instance, so the last one to awake is the one
            // returned.
            instance = this;
        }

        public static bool VerifyFirstMissionCompleted() => FirstMissionCompleted;

        public void ResetAllProfileData()
        {
            SYSALIN.Profile.PlayerProfileLoader.ResetProfile();
        }

        /// <summary>
        /// Returns the record with entry 2 set to <paramref name="status"/>, or null when the
        /// record has no entry 2.
        /// </summary>
        public static string[] UpdateRecordData(string[] record, string status, string label)
        {
            if (record == null || record.Length < 3)
            {
                return null;
            }
            // Clone is shallow but strings are immutable, so the caller's array is left unchanged:
            // ["a", "b", "c"] with status "2" returns a new ["a", "b", "2"].
            var copy = (string[])record.Clone();
            copy[2] = status;
            return copy;
        }

        public class ProfileData
        {
            public int playerID;
            public string displayName;
            public string[] recordData;
            public string achievementCategory;
            public string availableDailyObjective;
            public string dailyObjectiveRewarded;
            public string timestampDailyObjective;
        }

        public enum MissionStatus
        {
            k2eMissionStatusNone = 0,
            k2eMissionStatusActive = 1,
            k2eMissionStatusCompleted = 2
        }
    }

    public class ComponentContainer
    {
        public List<object> components = new List<object>();
    }

    public static class MissionArcBank
    {
        public static bool GetTurningPoint_Endless(int expeditionId, int sectorId) => false;
    }

    /// <summary>
    /// The player's meta data: the user's character, achievements and cosmetic options.
    /// </summary>
    public static class MetaDB
    {
        public static UserablePlayer userablePlayer = new UserablePlayer();
        public static CosmeticOptions cosmeticOptions = new CosmeticOptions();
    }

    public class UserablePlayer
    {
        public SelectedCharacter SelectedCharacter = new SelectedCharacter();
        public AchievementTable achievements = new AchievementTable();
        public int ActiveLoadout;

        public void ChangeActiveLoadout(int index)
        {
            ActiveLoadout = index;
            // The local index is always updated; the profile's loadout index is updated only when
            // a profile instance exists.
            if (SYSALIN.Profile.PlayerProfile.Instance != null)
            {
                SYSALIN.Profile.PlayerProfile.PerkData.SetActiveLoadoutIndex(index);
            }
        }
    }

    public class SelectedCharacter
    {
        public AssetPaths.classifications playerType;
    }

    public class AchievementTable
    {
        public Dictionary<string, AchievementProgress> Entries = new Dictionary<string, AchievementProgress>();

        /// <summary>
        /// An unknown id returns false with progress null; a null id throws from the dictionary.
        /// </summary>
        public bool TryGet(string id, out AchievementProgress progress) => Entries.TryGetValue(id, out progress);
    }

    public class AchievementProgress
    {
        public int achievementScore;
    }

    public class CosmeticOptions
    {
        public bool AllUnlocked;

        public void Unlock()
        {
            AllUnlocked = true;
        }
    }

    /// <summary>
    /// The premium currency and other in-game balances.
    /// </summary>
    public static class IngameEconomy
    {
        public static readonly Dictionary<string, int> Balances = new Dictionary<string, int>();

        public static void Add(string currency, int amount)
        {
            // A currency not yet present starts from 0: two calls of Add("Gold", 5) leave 10.
            Balances.TryGetValue(currency, out var current);
            Balances[currency] = current + amount;
            // The exact, case-sensitive name "Premium" also changes the profile's tokens by the
            // same amount when a profile exists; negative amounts subtract from both.
            if (currency == "Premium" && SYSALIN.Profile.PlayerProfile.Instance != null)
            {
                SYSALIN.Profile.PlayerProfile.PlayerData.Tokens += amount;
            }
        }
    }

    public static class GameEventHandler
    {
        public static void RemoteEvent(object target, string eventName)
        {
            Opsive.Shared.Events.EventHandler.ExecuteEvent(target, eventName);
        }
    }

    public static class CursorVisibilityManager
    {
        public static readonly List<string> currentVisibilityRequests = new List<string>();
    }

    /// <summary>
    /// The server's lifetime counter, which overflows at a scheduled moment.
    /// </summary>
    public static class LifeTimeCounter
    {
        public static long timeToOverFlow;
        public static int timeOfOverflow;
        private static long s_nextOverflow;

        /// <summary>
        /// Milliseconds since the Unix epoch, taken from the UTC clock.
        /// </summary>
        public static long GetCurrentUnixTimeMs() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>
        /// Returns 0 until UpdateOverflow has been called.
        /// </summary>
        public static long GetNextTimeOverflowMoment() => s_nextOverflow;

        public static void UpdateOverflow(long seconds)
        {
            // The moment is set relative to now: 60 seconds gives the current time plus 60000 ms,
            // replacing any earlier moment.
            s_nextOverflow = GetCurrentUnixTimeMs() + seconds * 1000;
        }
    }

    public static class PingNetworkTime
    {
        /// <summary>
        /// PhotonNetwork.ServerTimestamp is an int of milliseconds, widened here to long.
        /// </summary>
        public static long GetTrustedNetworkTimeMs() => Photon.Pun.PhotonNetwork.ServerTimestamp;
    }

    /// <summary>
    /// The gameplay side of the network: the room, its services and the session progress.
    /// </summary>
    public class GameplayNetworkManager : MonoBehaviour
    {
        /// <summary>
        /// Set by each Awake, so the last manager to awake is the one Instance holds; it is null
        /// before then.
        /// </summary>
        public static GameplayNetworkManager Instance;
        public static SessionProgress replicatedSessionProgress = new SessionProgress();
        /// <summary>
        /// One lazily created instance per requested type, held per manager object.
        /// </summary>
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public Photon.Realtime.Room CurrentRoom => Photon.Pun.PhotonNetwork.CurrentRoom;

        public void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The first request for a type creates it with its parameterless constructor; later
        /// requests return that same instance.
        /// </summary>
        public T Get<T>() where T : class, new()
        {
            if (!_services.TryGetValue(typeof(T), out var s))
            {
                s = new T();
                _services[typeof(T)] = s;
            }
            return (T)s;
        }

        public void Disconnect()
        {
            Photon.Pun.PhotonNetwork.Disconnect();
        }
    }

    public class SessionProgress
    {
        public int Sector;

        public string Save() => Sector.ToString();
    }

    public class MatchMakingQueueService : MonoBehaviour
    {
        public Dictionary<string, object> Data = new Dictionary<string, object>();

        /// <summary>
        /// Returns the live dictionary, so callers' changes affect Data directly.
        /// </summary>
        public Dictionary<string, object> GetMatchMakingData() => Data;

        public enum LobbyDivision
        {
            Public,
            Private
        }
    }

    public interface ILobbyManager
    {
        void SimulateNumberOfRooms(MatchMakingQueueService.LobbyDivision division, int count);
    }

    public class StartUpUI : MonoBehaviour
    {
        public static StartUpUI Instance;
        public LoadedUIComponents LoadedUIComponents = new LoadedUIComponents();

        public void Awake()
        {
            Instance = this;
        }
    }

    public class LoadedUIComponents
    {
        public PointerVisibility getPointerVisibility = new PointerVisibility();
    }

    public class PointerVisibility
    {
        public bool IgnoreEmulatedPlatforms;
    }

    public class StaticUIAudioElements : MonoBehaviour
    {
        public List<AudioClip> Clips = new List<AudioClip>();

        public void ValidateAudioClips()
        {
            // Unity's null check removes both unassigned entries and clips that have been
            // destroyed.
            Clips.RemoveAll(c => c == null);
        }
    }

    /// <summary>
    /// The top UI's document, as an element tree.
    /// </summary>
    public class OkoniiTinyHead : MonoBehaviour
    {
        public VisualElement Root = new VisualElement();

        /// <summary>
        /// A null or destroyed head converts to a null element, because the check uses Unity's
        /// overloaded !=.
        /// </summary>
        public static implicit operator VisualElement(OkoniiTinyHead head) => head != null ? head.Root : null;
    }

    /// <summary>
    /// The pop-up UI's document, as an element tree.
    /// </summary>
    public class MasterPopUI : MonoBehaviour
    {
        public VisualElement Root = new VisualElement();

        public static implicit operator VisualElement(MasterPopUI pop) => pop != null ? pop.Root : null;
    }

    public static class InputProvider
    {
        /// <summary>
        /// Feeds random engine input each frame (random_pilot).
        /// </summary>
        public static IEnumerator InputTester()
        {
            // Runs until the coroutine is stopped, yielding once per frame; each frame re-enables
            // the input override and sets thrust and torque to fresh random vectors no longer than
            // 1.
            while (true)
            {
                SYSALIN.Client.Player.Input.DebugInput.enableInputHack = true;
                SYSALIN.Client.Player.Input.DebugInput.hackThrust = UnityEngine.Random.insideUnitSphere;
                SYSALIN.Client.Player.Input.DebugInput.hackTorque = UnityEngine.Random.insideUnitSphere;
                yield return null;
            }
        }
    }

    public static class GameInputManager
    {
        public enum ControllerLayoutType
        {
            Xbox,
            PS5
        }
    }

    /// <summary>
    /// The Unity cloud session token.
    /// </summary>
    public static class UnityAuthTokenManager
    {
        /// <summary>
        /// Expires the session token now: the cloud sign-in hears it as the service's expiry.
        /// </summary>
        public static void ForceTokenExpiration()
        {
            // With no CloudAuthenticate instance this does nothing.
            var auth = SYSALIN.Cloud.Authenticate.CloudAuthenticate.Instance;
            if (auth != null)
            {
                auth.SessionExpired();
            }
        }
    }

    public static class LootboxRewardManager
    {
        /// <summary>
        /// A new Lootbox per call, carrying the pool's tier; a null pool throws.
        /// </summary>
        public static Lootbox PickTierReward(StatPoolData pool, bool availableOnly) =>
            new Lootbox { Tier = pool.Tier, Available = availableOnly };

        /// <summary>
        /// Each call creates a new GameObject in the active scene.
        /// </summary>
        public static GameObject PickCramReward(StatPoolData pool) => new GameObject("CosmeticReward");
    }

    public class ReceiveLootboxCosmetic : MonoBehaviour
    {
        public CosmeticUnlock cosmeticUnlock = new CosmeticUnlock();
    }

    public class CosmeticUnlock
    {
        public GameObject component;
    }

    public static class PlayerCheck
    {
        public static event Action<PlayerRef, bool, object> Checked;

        /// <summary>
        /// Listeners run synchronously in subscription order; with none subscribed nothing happens.
        /// </summary>
        public static void SendEvent(PlayerRef player, bool state, object data) => Checked?.Invoke(player, state, data);
    }

    public static class MarkerPosition
    {
        public static event Action<object> Sent;

        public static void SendEvent(object marker) => Sent?.Invoke(marker);
    }

    public static class SystemScanner
    {
        public static ScannedPiece VisitedPiece = new ScannedPiece();
    }

    public class ScannedPiece
    {
        public object MarkerRef;
    }

    public class GameInstance
    {
        public static GameInstance Instance = new GameInstance();
        private readonly Dictionary<Type, object> _items = new Dictionary<Type, object>();

        /// <summary>
        /// Same lazy per-type creation as GameplayNetworkManager.Get, but on the one static
        /// Instance, so every caller shares the same items.
        /// </summary>
        public T Get<T>() where T : class, new()
        {
            if (!_items.TryGetValue(typeof(T), out var o))
            {
                o = new T();
                _items[typeof(T)] = o;
            }
            return (T)o;
        }
    }

    public class PathAgent
    {
        public UnityEngine.AI.NavMeshPath Path = new UnityEngine.AI.NavMeshPath();
        public UnityEngine.AI.NavMeshPath Path2 = new UnityEngine.AI.NavMeshPath();
    }

    public class StarbornModelCustomizationController : MonoBehaviour
    {
        public int Seed;

        /// <summary>
        /// The overload taking a Random lets a caller pass a seeded generator to get a repeatable
        /// Seed.
        /// </summary>
        public void RandomizeAllSelectableProperties() => RandomizeAllSelectableProperties(new System.Random());

        public void RandomizeAllSelectableProperties(System.Random random)
        {
            // Next returns a value from 0 up to but not including int.MaxValue.
            Seed = random.Next();
        }
    }

    public class ToggleButton : MonoBehaviour
    {
        public bool IsActive;

        public void Toggle() => IsActive = !IsActive;
    }

    public class UIParent : MonoBehaviour
    {
        public GameObject interactable;
    }

    public class InteractUIDoor : MonoBehaviour
    {
        public bool locked;
        public bool triggered;
        public bool powerUiBuilt;

        public void ActivateTrigger() => triggered = true;

        public void PopUISetupPower() => powerUiBuilt = true;
    }

    public class LatchAnimationMap : MonoBehaviour
    {
        public LatchDoor refDoor = new LatchDoor();
    }

    public class LatchDoor
    {
        public Animation DoorAnim;
        public Animation TurnOnCover;
    }

    /// <summary>
    /// Something the player can interact with.
    /// </summary>
    public class InteractableBase : MonoBehaviour
    {
        public bool ForceDisplaysCursor;
        public float LastInput;

        public void ProcessInput(float value, bool held) => LastInput = value;

        /// <summary>
        /// Ordinal, case-sensitive comparison with the GameObject's name.
        /// </summary>
        public bool CompareName(string n) => name == n;
    }

    public class Timer
    {
        public float _timeInterval;
    }

    public class PrefabMetaData : MonoBehaviour
    {
        public GUIDUnion _guid;
    }

    public class PickableItem : MonoBehaviour
    {
    }

    /// <summary>
    /// A target's reward and the shield (perseverence) guarding it.
    /// </summary>
    public class RewardContainer : MonoBehaviour
    {
        public float Perseverence;
    }

    /// <summary>
    /// The debug build box: the weapon chosen in the debug settings.
    /// </summary>
    public class DebugBuildBox : MonoBehaviour
    {
        /// <summary>
        /// Static, so one weapon is shared by every debug build box.
        /// </summary>
        public static Gameplay.CompositeWeapons.CompositeWeaponModule Weapon;
    }

    /// <summary>
    /// The build socket side of a clone-star object: the asset it describes.
    /// </summary>
    public class BuildSocketCloneStarObject : MonoBehaviour
    {
        public CloneStarObjectDef assetDescription;
        public bool Dismantled;

        public void OnModuleDismantle() => Dismantled = true;
    }

    public class SocketPanel : MonoBehaviour
    {
        public GameObject SelectedObject;
        public int Refreshes;

        public void RefreshSockets() => Refreshes++;
    }

    public struct InventoryPair
    {
        public InventoryType Type;
        public int Amount;

        public InventoryPair(InventoryType type, int amount)
        {
            Type = type;
            Amount = amount;
        }
    }

    public enum InventoryType
    {
        Resource_Alloys,
        Resource_Biomass
    }

    public class CloseMissionEvent
    {
        public CloneStarActor invoker;
        public SYSALIN.Game.Missions.Mission.MissionStatus closingStatus;
        public SYSALIN.Space.SectorMission.SectorMissionData closingMessage;
        public SYSALIN.Game.Missions.Mission.MissionProgress missionProgress;
    }

    public class ObjectiveComplete
    {
        public CloneStarActor invoker;
        public SYSALIN.Space.SectorMission.SectorMissionData objectiveCompleteMessage;
        public MissionSystem.Core.SectorMission.PlayerTallyData tallyComplete;
    }

    public class OccurInteractionWithEvent
    {
        public ActorId invokerId;
        public Guid objectGuid;
        public string Event;
    }

    /// <summary>
    /// A voice party in the scene.
    /// </summary>
    public class VoipParty : MonoBehaviour
    {
        /// <summary>
        /// A fresh array on every read, holding only the active VoipParty objects in the scene.
        /// </summary>
        public static IEnumerable<VoipParty> SafelyGetVoipPartiesInScene => UnityEngine.Object.FindObjectsOfType<VoipParty>();
    }
}
