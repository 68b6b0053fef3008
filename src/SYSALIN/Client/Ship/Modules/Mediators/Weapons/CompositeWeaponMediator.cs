/*
 * Mediator for a CompositeWeaponModule that adds a public weapon field and otherwise keeps the
 * base behaviour.
 */
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators.Weapons
{
    public class CompositeWeaponMediator : AbstractModuleMediator<CompositeWeaponModule>
    {
        public CompositeWeaponModule weapon;

        public override void Awake()
        {
            base.Awake();
        }
    }
}
