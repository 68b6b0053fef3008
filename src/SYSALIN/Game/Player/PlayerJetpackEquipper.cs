/*
 * Drives a player's jetpack visuals. Awake finds the owning Player in the parents, picks the local
 * or remote jetpack container by network ownership, takes its Animator, and subscribes to
 * jetpack-equip and space enter or leave events through a shared collection that OnDestroy
 * releases. When the locally owned player leaves the ship's space the jetpack is equipped, and
 * when it enters the jetpack is removed. Each equip event opens or closes the animator, and dust
 * motes show only while the jetpack ability is active.
 */
using SYSALIN.Network;
using SYSALIN.Ship;
using Gameplay;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public class PlayerJetpackEquipper : MonoBehaviour
    {
        public const string animationOpenId = "isOpen";
        /// <summary>
        /// Hashed once so that SetBool does not hash the parameter name on each call.
        /// </summary>
        public static readonly int IsOpen = Animator.StringToHash(animationOpenId);

        [SerializeField] public GameObject localJetpackContainer;
        [SerializeField] public GameObject remoteJetpackContainer;
        [SerializeField] public GameObject dustMoteEffects;

        public readonly AutoUnsubscribeCollection listeners = new();

        public Player ownerPlayer;
        public GameObject jetpackContainer;
        public Animator animator;

        public void Awake()
        {
            Initialize();
        }

        public void Start()
        {
            // One handler serves both activation and deactivation; it reads the current ability,
            // so dust motes stay on only while it equals the jetpack ability.
            var onJetpackChanged = new System.Action(() =>
            {
                var isJetpackEquipped = ownerPlayer.Character.currentAbility == ownerPlayer.Character.jetpackAbility;
                dustMoteEffects.SetActive(isJetpackEquipped);
            });

            ownerPlayer.Character.EventJetpackActivated += onJetpackChanged;
            ownerPlayer.Character.EventJetpackDeactivated += onJetpackChanged;
        }

        public void OnDestroy()
        {
            listeners.Unsubscribe();
        }

        public void Initialize()
        {
            ownerPlayer = GetComponentInParent<Player>();

            jetpackContainer = ownerPlayer.photonView.IsMine
                ? localJetpackContainer
                : remoteJetpackContainer;

            animator = jetpackContainer.GetComponentInParent<Animator>();

            listeners.Subscribe(ownerPlayer.EventPlayerJetpackEquipped, OnPlayerJetpackEquipped);
            listeners.Add(EventController.ObjectEnteredSpace.Subscribe(OnObjectEnteredSpace));
            listeners.Add(EventController.ObjectLeftSpace.Subscribe(OnObjectLeftSpace));
        }

        public void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            // Only the locally owned player that owns this equipper reacts, so remote copies never
            // equip on their own.
            if (environmentalObject is Player {photonView: {IsMine: true}} player &&
                ownerPlayer == player)
            {
                player.EquipJetpack();
            }
        }

        /// <summary>
        /// Entering the ship's space removes the jetpack, and leaving it equips it.
        /// </summary>
        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            if (environmentalObject is Player {photonView: {IsMine: true}} player &&
                ownerPlayer == player)
            {
                player.UnequipJetpack();
            }
        }

        public void OnPlayerJetpackEquipped(Player player, bool isOn)
        {
            // Every equipper hears every player's equip event, so the owner check keeps each
            // animator tied to its own player.
            if (ownerPlayer == player)
            {
                animator.SetBool(IsOpen, isOn);
            }
        }
    }
}
