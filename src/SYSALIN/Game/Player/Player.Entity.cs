using System;
using Photon.Pun;
using SYSALIN.Ship.Object;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The player's network entity, its photon view, owner-change and death notices, and leaving a
    /// seat.
    /// </summary>
    public partial class Player
    {
        /// <summary>
        /// Raised on every player when a lifeform dies: the cause and the dead actor's number.
        /// </summary>
        public static event Action<DeathCause, int> OnLifeformDeath;

        public PlayerEntity _entity;
        public Photon.Realtime.Player _lastOwner;

        /// <summary>
        /// This player's network entity, made on first use.
        /// </summary>
        public PlayerEntity Entity
        {
            get
            {
                if (_entity == null)
                {
                    _entity = new PlayerEntity(this);
                }
                return _entity;
            }
        }

        /// <summary>
        /// The entity a player belongs to is its own.
        /// </summary>
        public PlayerEntity ParentEntity => Entity;

        public PhotonView PhotonView => photonView;

        public bool IsAlive => !IsDead;

        /// <summary>
        /// Raise ownerChange when the owning Photon player differs from the last one seen.
        /// </summary>
        public void OnOwnerChanged(Photon.Realtime.Player owner)
        {
            if (owner == _lastOwner)
            {
                return;
            }
            _lastOwner = owner;
            ownerChange?.Invoke(owner);
        }

        /// <summary>
        /// Mark the lifeform dead and let every listener know, those of its fates too.
        /// </summary>
        public void NotifyLifeformDeath(DeathCause cause, int actorId)
        {
            State = LifeState.Dead;
            OnLifeformDeath?.Invoke(cause, actorId);
            ((ILifeform)this)._fates.ChangeState(LifeState.Dead, cause);
        }

        /// <summary>
        /// Leave any seat: the seat modifiers no longer apply.
        /// </summary>
        public void EnsureNotSeated()
        {
            PlayerSeatModifiers?.Clear();
            PlayerShipSeatModifiers?.Clear();
        }
    }
}
