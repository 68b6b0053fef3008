using System;
using UnityEngine;
using Photon.Pun;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Base ability to be inherited by custom ModCarryable abilities.
    /// Should be added as a component.
    /// </summary>
    [Serializable]
    public abstract class ModCarryableAbility : ModuleAbility
    {
        /// <summary>
        /// Returns the time left fraction for the ability. 0 if the ability is not running.
        /// </summary>
        public virtual float TimeLeftFraction => 0.0f;

        /// <summary>
        /// The mod starts working on <paramref name="target"/>, which it remembers until
        /// <see cref="EndApplyToModule"/>.
        /// </summary>
        public virtual void StartApplyToModule(CellModule target)
        {
            Module = target;
        }

        public virtual void EndApplyToModule()
        {
            Module = null;
        }

        /// <summary>
        /// Normalized string value '1.0f' -> '100.0%'
        /// </summary>
        public static string NormalizedValueToPercentage(float value) =>
            $"{(value * 100.0f).ToStringInvariantCulture("F1")}%";
    }

    /// <summary>
    /// Typed variant whose Run receives a context subclass of AbilityContext; the default Run does
    /// nothing.
    /// </summary>
    public abstract class ModCarryableAbility<T> : ModCarryableAbility where T : AbilityContext
    {
        #region Public Methods

        /// <summary>
        /// A context for the ability. Intended to be inherited and used to
        /// pass through parameters and state when running the ability.
        /// </summary>
        public virtual void Run(T context)
        {
        }

        #endregion
    }
}
