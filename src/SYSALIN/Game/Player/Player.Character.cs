using System;
using System.Collections.Generic;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using SYSALIN.Client.Player.Interactions;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's character as the rest of the game reaches it: its local parts (camera,
    /// attributes, rigidbody), its connection to a space platform, immobilisation, jetpack state,
    /// perks and the component cache.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// The id of the space platform the player is connected to.
        /// </summary>
        public readonly EventVariable<int> ConnectedSpacePlatform = new EventVariable<int>();

        /// <summary>
        /// Raised when the player moves to another space platform.
        /// </summary>
        public event Action<SpacePlatform> OnSpacePlatformChanged;

        /// <summary>
        /// Raised when another player object takes this one's place.
        /// </summary>
        public event Action<Player> ReplacedBy;

        public ComponentCache _cachedComponents;
        public PlayerJetpackState _jetpack;
        public PlayerItemStorage _itemStorage;
        public PlayerMovementController _movementController;

        /// <summary>
        /// How many holds keep the player immobilised; the player moves again when it is zero.
        /// </summary>
        public int ImmobilizationCount;

        /// <summary>
        /// True while the player drives a vehicle.
        /// </summary>
        public bool UsingVehicle;

        /// <summary>
        /// The unlocks that the player's perks grant.
        /// </summary>
        public readonly PerkUnlockData unlockData = new PerkUnlockData();

        /// <summary>
        /// The body parts of the player's pawn, each with its own health.
        /// </summary>
        public readonly List<PlayerGeo> GeosLocal = new List<PlayerGeo>();

        /// <summary>
        /// The player's state as the game tracks it (clone tube, integrity, healings, wallet),
        /// made for this player the first time it is read.
        /// </summary>
        public PlayerState PlayerState => playerState ??= new PlayerState { Player = this };

        PlayerState playerState;

        public Photon.Realtime.Player ClientPlayer => PhotonPlayer;

        public bool IsLocal => IsMine;

        public PhotonView PV => photonView;

        public int actorId => ActorId;

        public Transform Root => transform;

        public GameObject UCCGameObject => Locomotion != null ? Locomotion.gameObject : gameObject;

        public Camera PawnCamera => GetComponentInChildren<Camera>(true);

        public ComponentCache CachedComponents => _cachedComponents ??= new ComponentCache(gameObject);

        public PlayerJetpackState jetpack => _jetpack ??= new PlayerJetpackState(this);

        public Gameplay.Perks.PlayerPerkLoader PerkLoader => GetComponentInChildren<Gameplay.Perks.PlayerPerkLoader>(true);

        public PlayerItemStorage ItemStorage => _itemStorage ??= new PlayerItemStorage();

        public PlayerMovementController PlayerMovementController => _movementController ??= new PlayerMovementController(this);

        /// <summary>
        /// A component of the player's object or its children.
        /// </summary>
        public T G<T>()
        {
            return GetComponentInChildren<T>(true);
        }

        public GameObject GetCharacterLocal()
        {
            return UCCGameObject;
        }

        public AttributeManager GetAttributeReference()
        {
            return GetComponentInChildren<AttributeManager>(true);
        }

        /// <summary>
        /// The spaceship the player is aboard.
        /// </summary>
        public BaseSpaceship GetPhysicalSpaceship()
        {
            return GetComponentInParent<BaseSpaceship>();
        }

        public PlayerNetwork _network;

        /// <summary>
        /// This player as the network shows it, made on first use.
        /// </summary>
        public PlayerNetwork GetLocalPlayerNetwork()
        {
            return _network ??= new PlayerNetwork(this);
        }

        public void CameraSetup()
        {
            SetUpCamera();
        }

        /// <summary>
        /// Connects the player to a space platform and tells the listeners.
        /// </summary>
        public void SetConnectedSpacePlatform(int platformId, SpacePlatform platform)
        {
            ConnectedSpacePlatform.Value = platformId;
            OnSpacePlatformChanged?.Invoke(platform);
        }

        /// <summary>
        /// Tells the listeners that another player object replaces this one.
        /// </summary>
        public void Replace(Player replacement)
        {
            ReplacedBy?.Invoke(replacement);
        }

        /// <summary>
        /// Adds (true) or releases (false) one hold on the player's movement.
        /// </summary>
        public void ImmobilizePlayer(bool immobilize)
        {
            ImmobilizationCount = immobilize ? ImmobilizationCount + 1 : Mathf.Max(0, ImmobilizationCount - 1);
            if (Locomotion != null)
            {
                Locomotion.enabled = ImmobilizationCount == 0;
            }
            ReleaseWaitingActions();
        }

        /// <summary>
        /// Turns off the parts of the character that only the owning client runs.
        /// </summary>
        public void DisableComponentsLocal()
        {
            if (!IsLocal)
            {
                return;
            }
            if (Locomotion != null)
            {
                Locomotion.enabled = false;
            }
            var input = GetComponent<Opsive.Shared.Input.PlayerInput>();
            if (input != null)
            {
                input.enabled = false;
            }
        }

        /// <summary>
        /// A push from outside (a platform losing gravity): a change of velocity.
        /// </summary>
        public void ExternalForcePush(Vector3 force)
        {
            var body = Locomotion != null ? MainRigidbody : null;
            if (body != null)
            {
                body.AddForce(force, ForceMode.VelocityChange);
            }
        }

        /// <summary>
        /// Damage of the given amount that lands once the data's delay has passed.
        /// </summary>
        public void OnDamageDelayed(Gameplay.Damage.DamageData data, float source)
        {
            StartCoroutine(ApplyDamageDelayed(data, source));
        }

        public System.Collections.IEnumerator ApplyDamageDelayed(Gameplay.Damage.DamageData data, float source)
        {
            if (data.Delay > 0)
            {
                yield return new WaitForSeconds(data.Delay);
            }
            ApplyHitDamage(source, null, data.DamageType, transform.position, transform.rotation);
        }
    }
}
