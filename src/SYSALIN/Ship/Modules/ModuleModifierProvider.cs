/*
 * Tracks the modifier carryables a module's sockets hold. The acquire and remove callbacks add or
 * drop a carryable, attach it to or detach it from the module, and raise ModAbilitiesChanged.
 * Listeners can then re-query GetModCarryableAbilities, which walks the current list lazily.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Object;
using Gameplay.Carryables;
using SYSALIN.Objects;
using Opsive.Shared.Inventory;

namespace SYSALIN.Ship.Modules
{
    public class ModuleModifierProvider
    {
        private Action _modAbilitiesChanged;

        public readonly CellModule _module;

        public readonly List<ModifierCarryable> _modifierCarryables = new();

        public event Action ModAbilitiesChanged
        {
            add => _modAbilitiesChanged += value;
            remove => _modAbilitiesChanged -= value;
        }

        public ModuleModifierProvider(CellModule module)
        {
            _module = module;
        }

        public CellModule Module => _module;
        public List<ModifierCarryable> ModifierCarryables => _modifierCarryables;

        public void OnAcquireCarryable(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
            // Other carryables pass through without changing the list or raising the event.
            if (carryable is not ModifierCarryable modifierCarryable)
                return;

            // There is no duplicate check: acquiring the same carryable twice lists it twice.
            _modifierCarryables.Add(modifierCarryable);
            modifierCarryable.AttachToModule(_module);

            _modAbilitiesChanged?.Invoke();
        }

        public void OnRemoveCarryable(ICarrier carrier, CarryableObject carryable)
        {
            if (carryable is not ModifierCarryable modifierCarryable)
                return;

            // List.Remove drops only the first matching entry and does nothing if the carryable is
            // absent. Detach and the event still run.
            _modifierCarryables.Remove(modifierCarryable);
            modifierCarryable.DetachFromModule();

            _modAbilitiesChanged?.Invoke();
        }

        /// <summary>
        /// Lazy, so the lists are read during enumeration, and changing _modifierCarryables
        /// mid-enumeration makes List enumeration throw.
        /// </summary>
        public IEnumerable<T> GetModCarryableAbilities<T>() where T : ModCarryableAbility
        {
            foreach (var modifierCarryable in _modifierCarryables)
            {
                foreach (var ability in modifierCarryable.Abilities)
                {
                    if (ability is T o)
                        yield return o;
                }
            }
        }
    }
}
