/*
 * Applies one of three boost modifier sets to a stat holder, chosen by the byte value of a synced
 * switch. Start makes this controller the source of every modifier, subscribes to the switch, and
 * applies the current value at once. Each later change removes this controller's modifiers from
 * the target and adds the set for the new value, so at most one boost is applied at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Gameplay.Utilities;
using TMPro;

namespace Gameplay.Enhancements.AuxiliaryPowerManagement
{
    public class AuxiliaryPowerController : MonoBehaviour, IModifierSource
    {
        public enum AuxiliaryStates : byte
        {
            DamageBoost,
            ShieldBoost,
            ThrusterBoost,
        }

        public List<StatMod> DamageModifiers;
        public List<StatMod> ShieldModifiers;
        public List<StatMod> ThrusterBoosterModifiers;
        public AuxiliaryStates _currentState;
        public ChangeResponsiveByte AuxiliarySwitch;
        public IStatCollectionHolder target;

        public void Start()
        {
            // The boosts are tied to this source, so that RemoveMods(this) takes the previous one off.
            foreach (var mods in new[] { DamageModifiers, ShieldModifiers, ThrusterBoosterModifiers }) mods.ForEach(mod => mod.SetSource(this));
            AuxiliarySwitch.Register(this, OnAuxiliarySwitchChanged, nameof(AuxiliarySwitch.Value));
            OnAuxiliarySwitchChanged(AuxiliarySwitch);
        }

        /// <summary>
        /// The first call looks for the target on the parent and then on this object, and removes
        /// nothing. Once a target is set, later calls only remove the previous set before adding
        /// the next.
        /// </summary>
        public void OnAuxiliarySwitchChanged(byte auxiliarySwitchValue)
        {
            if (target != null)
                target.RemoveMods(this);
            else if (transform.parent != null && transform.parent.TryGetComponent(out IStatCollectionHolder statCollectionHolder))
                target = statCollectionHolder;
            else if (transform.TryGetComponent(out statCollectionHolder))
                target = statCollectionHolder;
            
            // Values 0, 1 and 2 map to DamageBoost, ShieldBoost and ThrusterBoost. Any other byte
            // matches no case, so the old set has been removed, nothing is added, and
            // _currentState keeps its last value.
            var auxiliaryState = (AuxiliaryStates)auxiliarySwitchValue;

            switch (auxiliaryState)
            {
                case AuxiliaryStates.DamageBoost:
                    target.AddMods(DamageModifiers);
                    _currentState = AuxiliaryStates.DamageBoost;
                    break;

                case AuxiliaryStates.ShieldBoost:
                    target.AddMods(ShieldModifiers);
                    _currentState = AuxiliaryStates.ShieldBoost;
                    break;

                case AuxiliaryStates.ThrusterBoost:
                    target.AddMods(ThrusterBoosterModifiers);
                    _currentState = AuxiliaryStates.ThrusterBoost;
                    break;
            }
        }
    }
}
