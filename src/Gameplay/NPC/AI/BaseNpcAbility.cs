/*
 * Tracks whether one NPC ability is running and keeps that flag matched across clients. Every
 * change of state goes through ActivateAbility or DeactivateAbility: each sets the flags first,
 * then calls its virtual hook, then raises its event. The Try methods gate those calls on the Can
 * checks unless forced. Tick switches the ability off once its AI is gone or dead. WriteData sends
 * the running flag and whether an activation happened since the last send; ReadData on other
 * clients replays that change, so a restart on the owner also restarts the ability there.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using Client.Player.Interactions;
using Photon.Pun;

namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public abstract partial class BaseNpcAbility : IPunSplitSerialize
    {
        /// <summary>
        /// Set true only by ActivateAbility; cleared by DeactivateAbility and Reset.
        /// </summary>
        [System.NonSerialized]
        public bool IsActive;
        /// <summary>
        /// Nothing in this class sets it true; deactivation and Reset clear it.
        /// </summary>
        [System.NonSerialized]
        public bool IsStarted;
        public bool ConcurrentUsage;
        public bool IsHighPrioAbility;
        public ContextInfo ContextInfo;
        
        [System.NonSerialized]
        public int  Index;
        /// <summary>
        /// Set on every activation and cleared once WriteData has sent it. It lets readers see a
        /// new activation even when IsActive was already true at both ends.
        /// </summary>
        [System.NonSerialized]
        public bool WasActivatedAfterLastNetworkSync;

        public NpcAI ai;

        /// <summary>
        /// Raised after the matching virtual hook, with the flags already updated.
        /// </summary>
        public Action<BaseNpcAbility> AbilityActivated;
        public Action<BaseNpcAbility> AbilityDeactivated;

        public NpcAI AI {[MethodImpl(MethodImplOptions.NoInlining)]get
            {
                return ai;}}
        public bool AmOwner {[MethodImpl(MethodImplOptions.NoInlining)]get
            {
                return ai != null && ai.AmOwner;}}

        public OrbitObject OrbitObject {[MethodImpl(MethodImplOptions.NoInlining)]get
            {
                return ai != null ? ai.OrbitObject : null;}}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize( NpcAI ai, int index )
        {
            this.ai = ai;
            Index = index;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnable()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDisable()
        {
        }

        /// <summary>
        /// An override that skips base.Tick loses the automatic deactivation below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Tick()
        {
            // An ability does not outlive its NPC.
            if (IsActive && (ai == null || (OrbitObject != null && OrbitObject.IsDead)))
            {
                DeactivateAbility();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void PassiveTick()
        {
        }


        /// <summary>
        /// Returns false while the ability is active, so an unforced TryActivateAbility never
        /// activates it twice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CanActivateAbility()
        {
            return ai != null && !IsActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool TryActivateAbility( bool force = false )
        {
            // With force the Can check is skipped, so a forced call on an active ability runs the
            // hook and event again.
            if (!force && !CanActivateAbility())
            {
                return false;
            }
            ActivateAbility();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActivateAbility()
        {
            IsActive = true;
            WasActivatedAfterLastNetworkSync = true;
            OnAbilityActivated();
            AbilityActivated?.Invoke(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAbilityActivated()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool CanDeactivateAbility()
        {
            return IsActive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool TryDeactivateAbility( bool force = false )
        {
            // Force only skips CanDeactivateAbility; an inactive ability is never deactivated,
            // forced or not.
            if (!IsActive || (!force && !CanDeactivateAbility()))
            {
                return false;
            }
            DeactivateAbility();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeactivateAbility()
        {
            IsActive = false;
            IsStarted = false;
            OnAbilityDeactivated();
            AbilityDeactivated?.Invoke(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnAbilityDeactivated()
        {
        }
        
        /// <summary>
        /// Clears the flags directly, so no hook runs and no event is raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Reset()
        {
            IsActive = false;
            IsStarted = false;
            WasActivatedAfterLastNetworkSync = false;
        }
        

        /// <summary>
        /// write out all state to be sent to all clients
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void WriteData( PhotonStream stream, PhotonMessageInfo info )
        {
            // ReadData receives these two values in this same order, so the two methods must
            // change together.
            stream.SendNext(IsActive);
            stream.SendNext(WasActivatedAfterLastNetworkSync);
            // Cleared after sending, so each activation is reported in exactly one sync.
            WasActivatedAfterLastNetworkSync = false;
        }

        /// <summary>
        /// read in all the written state. Is called by all clients
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ReadData( PhotonStream stream, PhotonMessageInfo info )
        {
            bool active = (bool)stream.ReceiveNext();
            bool activatedSinceLastSync = (bool)stream.ReceiveNext();
            // Example: active here, received active=true and activatedSinceLastSync=true: the
            // ability is deactivated now and activated again below, replaying the owner's restart.
            // Received active=false: it is only deactivated.
            if (IsActive && (!active || activatedSinceLastSync))
            {
                DeactivateAbility();
            }
            // Handles a fresh remote activation as well as the second half of the restart above.
            if (active && !IsActive)
            {
                ActivateAbility();
            }
        }
    }
}
