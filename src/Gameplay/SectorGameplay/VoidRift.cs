/*
 * Runs a void rift through its states and damages whatever stands in it. On the owning client,
 * BehJumpToSector's steps drive the rift: Charging opens it, moving to Opening and then, after
 * OpeningDuration, to Stable; Jumping disables the component and returns the state to None after
 * ClosingDuration; Inactive moves it to Closing. Stable restores and enables the damage collider
 * and starts a 0.5 s tick that hits everything the trigger callbacks have listed; Closing and
 * destruction stop that tick. Networked copies start deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Gameplay.Damage;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.SectorGameplay
{
    /// <summary>
    /// manages the void rifts.
    /// </summary>
    public partial class VoidRift : MonoBehaviourPun, IPunObservable, IPunInstantiateMagicCallback
    {
        /// <summary>
        /// Only Opening, Stable and Closing have a case in SetState, and Opening changes nothing
        /// there; None and Destroyed only raise OnStateChanged.
        /// </summary>
        public enum RiftState : byte
        {
            None    = 0,
            Opening = 1,
            Stable  = 2,
            Closing = 3,
            Destroyed = 4,
        }

        [SerializeField] public float           damagePerSec;
        [SerializeField] public CapsuleCollider riftDamageCollider;

        [System.NonSerialized]
        public RiftState State;
        public OrbitObject jumper;
        public BehJumpToSector jumpBeh;
        public List<Player> playersInRift;
        public List<CarryableObject> carryablesInRift;
        public RepeatEventScheduler.RepeatEventHandle damagingHandle;
        /// <summary>
        /// The collider radius as authored, read in Awake and put back whenever the rift becomes
        /// Stable.
        /// </summary>
        public float colliderRadiusFullSize;
        /// <summary>
        /// Raised on every SetState with the new state, before the collider and damage change.
        /// </summary>
        public System.Action<RiftState> OnStateChanged;

        /// <summary>
        /// 145 physics steps in seconds; with Unity's default 0.02 s step, that is 2.9 s.
        /// </summary>
        public float OpeningDuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Time.fixedDeltaTime * 145;
        }
            
        /// <summary>
        /// 45 physics steps, which is 0.9 s at a 0.02 s step.
        /// </summary>
        public float ClosingDuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Time.fixedDeltaTime * 45;
        }
		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            this.playersInRift        = new List<Player>();
            this.carryablesInRift     = new List<CarryableObject>();
            this.jumper               = this.GetComponent<OrbitObject>();
            this.colliderRadiusFullSize = this.riftDamageCollider.radius;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // None matches no case in SetState, so this only sets the field and raises
            // OnStateChanged; the collider stays as authored.
            this.SetState(RiftState.None);
            
            // Only the owner hooks the jump behaviour, so only its rift reacts to jump steps.
            if (this.photonView.IsMine)
            {
                this.jumpBeh              = (BehJumpToSector)this.GetComponent<Gameplay.NPC.AI.NpcAI>().GetBehaviour(typeof(BehJumpToSector));
                // Plain assignment replaces any handler set earlier.
                this.jumpBeh.OnJumpStepChanged = this.OnJumperStateChanged;
            }
		}

        #region State Management

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            // Stops the repeating tick that calls DamagePlayers on this object.
            this.DisableTickingDamage();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetState(RiftState newState)
        {
            this.State = newState;
            this.OnStateChanged?.Invoke(this.State);
            
            switch (this.State)
            {
                case RiftState.Opening:
                {
                    break;
                }

                case RiftState.Stable:
                {
                    // The radius goes back to full size before the collider is switched on.
                    this.riftDamageCollider.radius = this.colliderRadiusFullSize;
                    this.riftDamageCollider.enabled = true;
                    this.EnableTickingDamage();
                    break;
                }

                case RiftState.Closing:
                {
                    // Closing turns the collider off and stops damage; the players list is
                    // emptied, but carryables stay listed.
                    this.riftDamageCollider.enabled = false;
                    this.DisableTickingDamage();
                    break;
                }
            }
        }
        #endregion

        #region Damaging

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableTickingDamage()
        {
            // DisableTickingDamage later passes this handle back to stop the tick.
            this.damagingHandle = RepeatEventScheduler.ScheduleActionRepeating(0.5f, false, this.DamagePlayers);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableTickingDamage() // NOTE:: do not use coroutines for this!
        {
            RepeatEventScheduler.UnScheduleEvent(this.damagingHandle);
            this.playersInRift.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DamagePlayers()
        {
            // Walks backwards and skips destroyed or missing entries without removing them; every
            // listed carryable gets OnRiftGrab on each tick.
            for (int i = this.carryablesInRift.Count - 1; i >= 0; i--)
            {
                if (this.carryablesInRift[i] == null)
                {
                    continue;
                }
                else
                {
                    this.carryablesInRift[i].OnRiftGrab();
                }
            }
            // Each 0.5 s tick deals half the damage per second to every player inside.
            for (int i = this.playersInRift.Count - 1; i >= 0; i--)
            {
                if (this.playersInRift[i] != null)
                {
                    // The jumper is passed as the source of the hit. Example: damagePerSec 20
                    // gives 10 per tick, and there are two ticks a second.
                    this.playersInRift[i].ApplyHitDamage(this.damagePerSec * 0.5f, this.jumper, DamageType.None, this.playersInRift[i].transform.position, this.playersInRift[i].transform.rotation);
                }
            }
        }
        #endregion Damaging

        #region OpenClose Logic

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnJumperStateChanged(BehJumpToSector.JumpToSectorStep step)
        {
            switch (step)
            {
                case BehJumpToSector.JumpToSectorStep.Charging:
                    this.StartCoroutine(this.OpenRift());
                    break;
                case BehJumpToSector.JumpToSectorStep.Jumping:
                    // Jumping sets no state itself; after ClosingDuration, one coroutine disables
                    // the component and the other sets None.
                    this.StartCoroutine(this.DisableAfterSec(this.ClosingDuration));
                    this.StartCoroutine(this.SetStateAfterSec(RiftState.None, this.ClosingDuration));
                    break;
                case BehJumpToSector.JumpToSectorStep.Inactive:
                    // Inactive closes the rift at once.
                    this.CollapseRift();
                    break;

                default:
                    // Any other step is only logged.
                    Debug.Log($"<color=red>{this.gameObject.name}</color> recieved an invaild jumpstep enum, <color=red>{step}</color>.", this.gameObject);
                    break;
            }
		}
		
        /// <summary>
        /// Opens the rift: it is opening for OpeningDuration seconds, then stable.
        /// </summary>
        public IEnumerator OpenRift()
        {
            this.SetState(RiftState.Opening);
            // WaitForSeconds counts scaled game time, so a time scale other than 1 stretches or
            // shortens the opening.
            yield return new WaitForSeconds(this.OpeningDuration);
            this.SetState(RiftState.Stable);
        }

        /// <summary>
        /// Switches the rift's component off after the given seconds; its coroutines run on.
        /// </summary>
        public IEnumerator DisableAfterSec(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            this.enabled = false;
        }

        public IEnumerator SetStateAfterSec(RiftState state, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            this.SetState(state);
        }

        /// <summary>
        /// Use to start the closing animation for disabling and enabling rifts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CollapseRift()
        {
            // Switches off the damage collider and the tick at once.
            this.SetState(RiftState.Closing);
        }
        #endregion OpenClose Logic
		
        #region Collisions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTriggerEnter(Collider other)
        {
            // The loft object and anything tagged spacerift are logged and never listed.
            if (other.gameObject == GameplayUtilities.LoftObject || other.CompareTag("spacerift"))
            {
                Debug.Log("<color=orange>Void Rift</color> - direct!");
                return;
            }
            // Player and CarryableObject are checked separately, so an object with both goes into
            // both lists.
            if (other.TryGetComponent(out Player player))
            {
                this.playersInRift.Add(player);
            }
            if (other.TryGetComponent(out CarryableObject o))
            {
                this.carryablesInRift.Add(o);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTriggerExit(Collider other)
        {
            // List.Remove drops the first matching entry and does nothing when the object was
            // never listed.
            if (other.TryGetComponent(out Player player))
            {
                this.playersInRift.Remove(player);
            }
            if (other.TryGetComponent(out CarryableObject o))
            {
                this.carryablesInRift.Remove(o);
            }
        }

        #endregion

        #region Networking

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            // PUN calls this on every client, so each instantiated copy is deactivated as soon as
            // it is created.
            this.gameObject.SetActive(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        #endregion
    }
}
