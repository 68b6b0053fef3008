// Stand-in for the Opsive PUN multiplayer add-on (Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun): character, transform and look source synchronization over the Photon stand-in.
namespace Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun
{
    /// <summary>
    /// An ability or object that sends extra data with its state.
    /// </summary>
    public interface IPunObject
    {
        object GetExtendedData();
        void ReceiveExtendedData(object data);
        object GetExtendedStartData();
        void ExtendedStartReceive(object[] data);
    }
}

namespace Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Character
{
    using System;
    using System.Collections.Generic;
    using Opsive.Shared.Events;
    using Opsive.UltimateCharacterController.Character;
    using Opsive.UltimateCharacterController.Character.Abilities;
    using Photon.Pun;
    using UnityEngine;
    using EventHandler = Opsive.Shared.Events.EventHandler;

    /// <summary>
    /// Synchronizes the character's abilities: the owner tells the room when an ability starts or stops.
    /// </summary>
    public class PunCharacter : MonoBehaviourPun
    {
        public const byte OnAbilityActiveEventCode = 201;
        public const byte ExtendedStartAbilityEventCode = 202;

        protected Opsive.Shared.Game.Character m_Character;
        protected PhotonView m_PhotonView;
        protected Animator m_Animator;
        protected UltimateCharacterLocomotion m_CharacterLocomotion;
        protected int[] m_AbilityIndexes = new int[0];

        public int[] AbilityIndexes => m_AbilityIndexes;
        public bool IsMine => m_PhotonView == null || m_PhotonView.IsMine;

        public virtual void Awake()
        {
            m_Character = GetComponent<Opsive.Shared.Game.Character>();
            m_PhotonView = GetComponent<PhotonView>();
            m_Animator = GetComponentInChildren<Animator>();
            m_CharacterLocomotion = GetComponent<UltimateCharacterLocomotion>();
            if (m_CharacterLocomotion != null)
            {
                var abilities = m_CharacterLocomotion.Abilities;
                m_AbilityIndexes = new int[abilities.Length];
                for (int i = 0; i < abilities.Length; ++i)
                {
                    m_AbilityIndexes[i] = i;
                }
            }
        }

        public virtual void OnEnable()
        {
            EventHandler.RegisterEvent<Ability, bool>(gameObject, "OnCharacterAbilityActive", OnAbilityActive);
        }

        public virtual void OnDisable()
        {
            EventHandler.UnregisterEvent<Ability, bool>(gameObject, "OnCharacterAbilityActive", OnAbilityActive);
        }

        /// <summary>
        /// Sends the character's state to a player who joined the room.
        /// </summary>
        public virtual void OnPlayerEnteredRoom(Photon.Realtime.Player player, GameObject character)
        {
        }

        /// <summary>
        /// Called on the owner when an ability starts or stops.
        /// </summary>
        public virtual void OnAbilityActive(Ability ability, bool active)
        {
        }
    }

    /// <summary>
    /// Extra data that an ability's transform monitor records and receives.
    /// </summary>
    public abstract class ExtendedPunCharacterMonitor
    {
        public abstract object Record();
        public abstract void ReceiveExtendedData(object data);
    }

    /// <summary>
    /// Sends the character's position, rotation, time scale, look direction and active abilities, and applies
    /// them on the other side.
    /// </summary>
    public class PunCharacterTransformMonitor : MonoBehaviourPun, IPunObservable
    {
        protected Transform m_Transform;
        protected Opsive.Shared.Game.Character m_Character;
        protected UltimateCharacterLocomotion m_CharacterLocomotion;
        protected Dictionary<int, ExtendedPunCharacterMonitor> m_AbilityTransformMonitors = new Dictionary<int, ExtendedPunCharacterMonitor>();
        protected Vector3 m_NetworkPosition;
        protected Quaternion m_NetworkRotation = Quaternion.identity;
        protected Vector3 m_NetworkLookDirection;
        protected float m_NetworkTimeScale = 1f;
        protected object[] m_RecordedAbilityData;

        public virtual void Awake()
        {
            m_Transform = transform;
            m_Character = GetComponent<Opsive.Shared.Game.Character>();
            m_CharacterLocomotion = GetComponent<UltimateCharacterLocomotion>();
            m_NetworkPosition = m_Transform.position;
            m_NetworkRotation = m_Transform.rotation;
        }

        /// <summary>
        /// Empty in this stub, so the received position and rotation are stored but never applied
        /// to the transform. The Opsive add-on instead moves a character that another player
        /// controls toward the received values each frame.
        /// </summary>
        public virtual void Update()
        {
        }

        /// <summary>
        /// Keeps the values to send, with the abilities' data from the callback.
        /// </summary>
        protected void Record(Vector3 position, Quaternion rotation, float timeScale, Vector3 lookDirection, Func<object[]> abilityData)
        {
            m_NetworkPosition = position;
            m_NetworkRotation = rotation;
            m_NetworkTimeScale = timeScale;
            m_NetworkLookDirection = lookDirection;
            m_RecordedAbilityData = abilityData?.Invoke();
        }

        protected bool ContainsAbilityIndex(int index)
        {
            var abilities = m_CharacterLocomotion != null ? m_CharacterLocomotion.Abilities : null;
            return abilities != null && index >= 0 && index < abilities.Length;
        }

        protected int GetAbilityIndex(int index)
        {
            return index;
        }

        protected Ability GetAbility(int index)
        {
            return m_CharacterLocomotion != null ? m_CharacterLocomotion.GetAbility(index) : null;
        }

        public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(m_Transform.position);
                stream.SendNext(m_Transform.rotation);
            }
            else
            {
                m_NetworkPosition = (Vector3)stream.ReceiveNext();
                m_NetworkRotation = (Quaternion)stream.ReceiveNext();
            }
        }
    }

    /// <summary>
    /// The look source of a character that another player controls: the look direction received from the network.
    /// </summary>
    public class PunLookSource : MonoBehaviourPun, ILookSource, IPunObservable
    {
        [SerializeField] protected float m_LookDirectionDistance = 100f;

        protected Vector3 m_LookDirection = Vector3.forward;
        protected Vector3 m_LookPosition;
        protected float m_Pitch;

        public GameObject GameObject => gameObject;
        public GameObject Object => gameObject;
        public Transform Transform => transform;
        public float LookDirectionDistance => m_LookDirectionDistance;
        public float Pitch => m_Pitch;

        public virtual Vector3 LookPosition(bool characterLookPosition)
        {
            return m_LookPosition;
        }

        public virtual void LookPosition(Vector3 lookPosition)
        {
            m_LookPosition = lookPosition;
        }

        public virtual Vector3 LookDirection(bool characterLookDirection)
        {
            return m_LookDirection;
        }

        public virtual Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread)
        {
            var direction = lookPosition - transform.position;
            return direction.sqrMagnitude > 0f ? direction.normalized : m_LookDirection;
        }

        public virtual Vector3 LookDirection(Vector3 lookPosition, bool characterLookDirection, int layerMask, bool includeRecoil, bool includeMovementSpread, bool includeRaycast, QueryTriggerInteraction triggerInteraction)
        {
            return LookDirection(lookPosition, characterLookDirection, layerMask, includeRecoil, includeMovementSpread);
        }

        public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(m_LookDirection);
                stream.SendNext(m_LookPosition);
            }
            else
            {
                m_LookDirection = (Vector3)stream.ReceiveNext();
                m_LookPosition = (Vector3)stream.ReceiveNext();
            }
        }
    }
}

namespace Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Game
{
    using System.Collections.Generic;
    using Photon.Pun;
    using UnityEngine;

    /// <summary>
    /// Spawns a character for each player who joins the room (on this machine: the local player).
    /// </summary>
    public class SpawnManagerBase : MonoBehaviourPunCallbacks
    {
        [SerializeField] protected GameObject m_Character;

        private readonly Dictionary<int, GameObject> m_Characters = new Dictionary<int, GameObject>();

        public IReadOnlyDictionary<int, GameObject> Characters => m_Characters;

        /// <summary>
        /// The prefab that the player's character is made from.
        /// </summary>
        public virtual GameObject GetCharacterPrefab(Photon.Realtime.Player newPlayer)
        {
            return m_Character;
        }

        /// <summary>
        /// Creates the player's character from the prefab (once per player).
        /// </summary>
        public virtual GameObject SpawnPlayer(Photon.Realtime.Player newPlayer)
        {
            if (newPlayer == null)
            {
                return null;
            }
            if (m_Characters.TryGetValue(newPlayer.ActorNumber, out var existing) && existing != null)
            {
                return existing;
            }
            var prefab = GetCharacterPrefab(newPlayer);
            if (prefab == null)
            {
                return null;
            }
            // Instantiates only on this machine and assigns no network view. The Opsive add-on's
            // spawn manager also has the character created on the other clients in the room.
            var character = Object.Instantiate(prefab, transform.position, transform.rotation);
            m_Characters[newPlayer.ActorNumber] = character;
            return character;
        }

        public override void OnJoinedRoom()
        {
            base.OnJoinedRoom();
            SpawnPlayer(PhotonNetwork.LocalPlayer);
        }

        /// <summary>
        /// Spawns the new player's character and lets every character already in the room send its state to them.
        /// </summary>
        public override void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
            base.OnPlayerEnteredRoom(newPlayer);
            var spawned = SpawnPlayer(newPlayer);
            foreach (var character in m_Characters.Values)
            {
                if (character == null || character == spawned)
                {
                    continue;
                }
                foreach (var punCharacter in character.GetComponents<Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun.Character.PunCharacter>())
                {
                    punCharacter.OnPlayerEnteredRoom(newPlayer, character);
                }
            }
        }
    }
}
