/*
 * Writes ammo and weapon stats into the costs block for a composite weapon module. Init finds the
 * magazine and weapon module on the GameObject or its children and subscribes to magazine value
 * changes. Modify prefers the magazine in the socket and falls back to an InventoryMagazine under
 * the weapon module. With no magazine or no WeaponStats, it only makes sure CostsBlock is not
 * null.
 */
using Gameplay.CompositeWeapons;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using SYSALIN.Client.Player.Interactions;

namespace Client.Player.Interactions
{
    [Serializable]
    public class WeaponMagazineStatusContextModifier : ContextInfoModifier
    {
        public ISocketedWeaponMagazine _magazine = null;
        public CompositeWeaponModule _weaponModule = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init(GameObject gameObject)
        {
            this._magazine = gameObject.GetComponentInChildren<ISocketedWeaponMagazine>();
            this._weaponModule = gameObject.GetComponentInChildren<CompositeWeaponModule>();

            // Without a magazine nothing is subscribed, but _weaponModule is still kept for the
            // fallback in Modify.
            if (this._magazine == null)
            {
                return;
            }

            this._magazine.OnValueChanged += this.OnChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChanged()
        {
            this.DataChanged?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Modify(ContextInfoViewModel c)
        {
            InventoryMagazine c2 = null;
            // Only an InventoryMagazine in the socket is used, and any other magazine type falls
            // through to the module lookup.
            if (this._magazine != null && this._magazine.TryToGetSockedMagazine(out Magazine magazine)
                && magazine is InventoryMagazine inventoryMagazine)
            {
                c2 = inventoryMagazine;
            }
            else if (this._weaponModule != null)
            {
                c2 = this._weaponModule.GetComponentInChildren<InventoryMagazine>();
            }

            if (c2 != null && this._weaponModule != null
                && this._weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>() != null)
            {
                // The ammo line prints the capacity's RemovedAmount followed by the magazine's
                // Amount, for example "6/30".
                var bulletArray = c2.Capacity.RemovedAmount.ToString();
                var bulletAmount = c2.Amount.ToString();
                // The weapon stats are read from _weaponModule, so the check above asks for it
                // even when the magazine came from the socket.
                var optimalRange = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().OptimalRange;
                var maxRange = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().MaxRange;
                var bestCaseSpeed = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().BestCaseSpeed;
                var interceptBonus = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().InterceptSpeedBonus;
                var targetBonus = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().TargetSpeedBonus;
                var damage = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().TooltipDamageValue;
                var recharge = _weaponModule.GetComponentInChildren<CompositeWeapon.WeaponStats>().RechargeTime;

                var text = new StringBuilder();
                // Values are shown with their default ToString, unlike SocketItemContextModifier,
                // which formats decimals.
                text.AppendLine($"<color=red>Reloading: <b>{recharge}s</b></color>");
                text.AppendLine($"Ammo: <b>{bulletArray}/{bulletAmount}</b>");
                text.AppendLine($"<color=red>Damage: <b>{damage}</b>");
                text.AppendLine($"<color=#07dddd>Optimal range: <b>{optimalRange}</b></color>");
                text.AppendLine($"<color=#007aaa>Max range: <b>{maxRange}</b></color>");
                text.AppendLine($"<color=#00ff00>Optimal Speed threshold: <b>{bestCaseSpeed}</b></color>");
                text.AppendLine($"Intercept Speed Bonus x <b>{interceptBonus}</b>");
                text.AppendLine($"Velocity Bonus x <b>{targetBonus}</b>");

                // Replaces any earlier cost text and returns.
                c.CostsBlock = text.ToString();
                return;
            }

            // Leaves existing cost text as it is and only turns null into an empty string.
            if (c.CostsBlock == null)
            {
                c.CostsBlock = "";
            }
        }
    }
}
