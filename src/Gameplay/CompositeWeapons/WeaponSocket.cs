using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// A slot on a weapon that takes mods; its mods count as modifiers of the weapon.
    /// </summary>
    public class WeaponSocket : MonoBehaviour
    {
        /// <summary>
        /// The connector kind a modifier records when it reaches a weapon through such a socket.
        /// </summary>
        public static readonly Type ConnectedType = typeof(WeaponSocket);

        public CompositeWeaponModule CompositeWeapon;

        [NonSerialized]
        public List<CarryableMod> Mods = new List<CarryableMod>();

        public void AddMod(CarryableMod mod)
        {
            if (mod == null || Mods.Contains(mod))
                return;

            Mods.Add(mod);
            mod.RequestedSocket = this;
            mod.RaiseModAdded();
        }

        /// <summary>
        /// Takes every mod out of the socket.
        /// </summary>
        public void RemoveMods()
        {
            foreach (var mod in Mods.ToArray())
            {
                if (mod == null)
                    continue;

                if (mod.RequestedSocket == this)
                    mod.RequestedSocket = null;
                mod.RaiseModRemoved();
            }

            Mods.Clear();
        }
    }
}
