using System;
using System.Collections.Generic;
using Gameplay.Damage;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// A player's reference object: the component on each player's root (the player adds it in
    /// its Awake) that ties the player's character (<see cref="Player"/>), its visual body, its
    /// ship and its manager together (the local player's also carries its console void jump,
    /// <see cref="PlayerVoidJump"/>). <see cref="PlayerRefs"/> lists the live ones.
    /// </summary>
    public class PlayerRef : MonoBehaviour
    {
        public static readonly List<PlayerRef> PlayerRefs = new List<PlayerRef>();

        /// <summary>
        /// The local player's reference: the one that is its PhotonView's owner, else the first.
        /// </summary>
        public static PlayerRef Local
        {
            get
            {
                foreach (var r in PlayerRefs)
                {
                    if (r != null && r.IsLocal)
                    {
                        return r;
                    }
                }
                return PlayerRefs.Count > 0 ? PlayerRefs[0] : null;
            }
        }

        public bool IsLocal = true;
        public SYSALIN.Game.Player.Player Player;
        public GameObject VisualRepresentation;
        public Transform PlayerTransform => Player != null ? Player.transform : transform;
        public UnityPlayerManager myLocalManager;
        public List<InteractableBase> CurrentInteractable = new List<InteractableBase>();
        public Action ClientRoutine;
        public SittingSpot CurrentlySittingSpot;
        public bool logicalParent;
        public SectorConnection.Sector CurrentSector => SectorConnection.Current != null ? SectorConnection.Current.SputnikCore.defaultSector : null;
        private int _airUpgrade;

        /// <summary>
        /// What the console added to the local ship's void jump capability: each change goes to
        /// its void drive's VoidJumpCapable stat.
        /// </summary>
        public int airUpgrade
        {
            get => _airUpgrade;
            set
            {
                var ship = PlayerControlledShip.LocalPlayerShip;
                var drive = ship != null ? ship.GetComponentInChildren<SYSALIN.Ship.Modules.VoidDriveModule>(true) : null;
                if (drive != null && drive.VoidJumpCapable != null)
                {
                    drive.VoidJumpCapable.Value = drive.VoidJumpCapable.BaseValue + value - _airUpgrade;
                }
                _airUpgrade = value;
            }
        }
        public ClientShip ClientShip = new ClientShip();
        public AbilityManager AbilityManager = new AbilityManager();
        public bool itemReceived;
        public bool giveReward;
        public GameObject highlightedCloneStarObject;
        public CameraShipProtection CameraShipProtection = new CameraShipProtection();
        public PlayerStats InitialStats = new PlayerStats();
        public Queue<Lootbox> pendingLootBoxQueue = new Queue<Lootbox>();
        public StatPoolData StatPoolData = new StatPoolData();

        /// <summary>
        /// Finds the player it stands for; the local player's reference goes first in the list and
        /// gets the local manager.
        /// </summary>
        public void Awake()
        {
            PlayerRefs.RemoveAll(r => r == null);
            if (Player == null)
            {
                Player = GetComponentInChildren<SYSALIN.Game.Player.Player>(true);
            }
            IsLocal = Player == null || Player is SYSALIN.Game.Player.LocalPlayer;
            if (VisualRepresentation == null)
            {
                VisualRepresentation = Player != null ? Player.gameObject : gameObject;
            }
            if (IsLocal)
            {
                PlayerRefs.Insert(0, this);
                if (myLocalManager == null)
                {
                    myLocalManager = GetComponentInChildren<UnityPlayerManager>(true) ?? gameObject.AddComponent<UnityPlayerManager>();
                }
                if (GetComponent<PlayerVoidJump>() == null)
                {
                    gameObject.AddComponent<PlayerVoidJump>();
                }
                // The parts the console's damage commands reach the player's health through.
                foreach (var part in new[] { typeof(HealthBase), typeof(CharacterATK), typeof(DamageSceneManager), typeof(GUPlayer) })
                {
                    if (Player != null && Player.GetComponent(part) == null)
                    {
                        Player.gameObject.AddComponent(part);
                    }
                }
            }
            else
            {
                PlayerRefs.Add(this);
            }
        }

        public void OnDestroy()
        {
            PlayerRefs.Remove(this);
        }

        /// <summary>
        /// Damages the player's health by a share of its maximum (0.25 takes a quarter).
        /// </summary>
        public void ApplyDamage(float share)
        {
            var health = Player != null ? Player.GetComponentInChildren<HealthBase>(true) : null;
            if (health != null)
            {
                health.Damage(health.maxHealth * share);
            }
        }

        public void AddResistance(float amount, DamageTypeDef damageType)
        {
            var entry = InitialStats.resistances.Find(r => r.DamageType == damageType);
            if (entry == null)
            {
                entry = new Resistance { DamageType = damageType };
                InitialStats.resistances.Add(entry);
            }
            entry.Rating += amount;
        }

        public void RemoveResistance(Predicate<ResistanceAttribute> match)
        {
            var manager = Player != null ? Player.GetComponentInChildren<DamageSceneManager>(true) : null;
            if (manager == null)
            {
                return;
            }
            foreach (var attribute in manager.RegisteredPlayerResistanceComponent.ResistanceAttributes)
            {
                if (match(attribute))
                {
                    attribute.ChangeResistanceRating(0f);
                }
            }
        }

        /// <summary>
        /// Message target (add_player_xp): adds the experience to the player's profile.
        /// </summary>
        public void AddExperiencePoints(PlayfabExpData data)
        {
            if (myLocalManager != null)
            {
                myLocalManager.AddExperience(data.xp);
            }
        }

        /// <summary>
        /// Message target (unlock_available_cosmetics).
        /// </summary>
        public void UnlockCurrentlyAvailableCosmeticChoices()
        {
            MetaDB.cosmeticOptions.Unlock();
        }

        /// <summary>
        /// Message target: re-applies the player's movement after a teleport or stat change; a
        /// player on this same object has heard the message already.
        /// </summary>
        public void Rethrottle()
        {
            if (Player != null && Player.gameObject != gameObject)
            {
                Player.gameObject.SendMessage("Rethrottle", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// The seat the player sits at, with its power toggle.
    /// </summary>
    public class SittingSpot : MonoBehaviour
    {
        public GameObject PowerToggleUI;
    }

    public class ClientShip
    {
        public float StationarySensitivity;
        public PhysicsEngine PhysicsEngine = new PhysicsEngine();
    }

    public class PhysicsEngine
    {
        public float directionalSensitivityPrecursor;
        public float rotationalSensitivityPrecursor;
    }

    public class AbilityManager
    {
        public float CooldownTime;
    }

    /// <summary>
    /// Keeps the player's camera inside the ship's protection volume.
    /// </summary>
    public class CameraShipProtection
    {
        public Transform Target;

        public void RetargetToShip()
        {
            var manager = SectorPhysicsManager.Instance;
            Target = manager != null && manager.activePlayerShip != null ? manager.activePlayerShip.transform : null;
        }
    }

    public class PlayerStats
    {
        public float hp;
        public List<Resistance> resistances = new List<Resistance>();
    }

    public class Resistance
    {
        public DamageTypeDef DamageType;
        public float Rating;
    }

    public class StatPoolData
    {
        public int Tier;
    }

    public class Lootbox
    {
        public int Tier;
        public bool Available;
    }

    /// <summary>
    /// Experience granted to the player, with the unlocks that came with it.
    /// </summary>
    public class PlayfabExpData
    {
        public int source;
        public List<UnlockReference> unlocks;
        public int xp;

        public PlayfabExpData(int source, List<UnlockReference> unlocks, int xp)
        {
            this.source = source;
            this.unlocks = unlocks;
            this.xp = xp;
        }
    }
}
