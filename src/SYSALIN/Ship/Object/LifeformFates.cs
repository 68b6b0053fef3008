using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// One lifeform's fates, kept beside it while it lives: each change of its life state is told
    /// to the listeners with the cause, the fates of the player that killed it last are kept, and
    /// the roll decides whether its revive message shows.
    /// </summary>
    public class LifeformFates
    {
        private static readonly ConditionalWeakTable<ILifeform, LifeformFates> _fates = new ConditionalWeakTable<ILifeform, LifeformFates>();

        public LifeformFates(ILifeform lifeform)
        {
            Lifeform = lifeform;
        }

        /// <summary>
        /// Raised with the lifeform, its new state and the cause when its state changes.
        /// </summary>
        public event Action<ILifeform, LifeState, DeathCause> OnLifeformStateChanged;

        public ILifeform Lifeform { get; }

        /// <summary>
        /// The fates of the player that killed the lifeform last; null when none did.
        /// </summary>
        public LifeformFates FatesOfLastKillerPlayer { get; set; }

        /// <summary>
        /// The chance, from 0 to 1, that a revive message shows; 1 shows it every time.
        /// </summary>
        public float ReviveMessageChance { get; set; } = 1f;

        public static LifeformFates Of(ILifeform lifeform)
        {
            return _fates.GetValue(lifeform, l => new LifeformFates(l));
        }

        public bool RollForReviveMsg()
        {
            return UnityEngine.Random.value <= ReviveMessageChance;
        }

        /// <summary>
        /// Tells the listeners the lifeform's new state and why; a killer given is kept as the
        /// last one.
        /// </summary>
        public void ChangeState(LifeState state, DeathCause cause, LifeformFates killer = null)
        {
            if (killer != null)
            {
                FatesOfLastKillerPlayer = killer;
            }

            OnLifeformStateChanged?.Invoke(Lifeform, state, cause);
        }
    }
}
