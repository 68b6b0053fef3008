/*
 * Socket modifier that also refreshes when a weapon magazine, found on this object or a parent,
 * reports a value change. It does this only for module carryable sockets.
 */
using SYSALIN.Ship.Hull;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Client.Player.Interactions
{
    [Serializable]
    public class WeaponMagazineSocketItemContextModifier : SocketItemContextModifier
    {
        public Gameplay.CompositeWeapons.ISocketedWeaponMagazine _weaponMagazine;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject go)
        {
            this._weaponMagazine = go.GetComponentInParent<Gameplay.CompositeWeapons.ISocketedWeaponMagazine>();
            // Runs before the check below, because base.Init is what sets socket.
            base.Init(go);
            // Magazine changes are watched only on a ModuleCarryableSocket and only when a
            // magazine was found.
            if (this.socket is ModuleCarryableSocket && this._weaponMagazine != null)
            {
                this._weaponMagazine.OnValueChanged += this.OnChanged;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged()
        {
            this.DataChanged?.Invoke();
        }
    }
}
