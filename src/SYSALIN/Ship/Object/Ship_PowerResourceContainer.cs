using UnityEngine;
using ResourceAssets;

using Gameplay.Carryables;
using Gameplay.Utilities;

using FMODUnity;

using Sirenix.OdinInspector;

using SYSALIN.Client.Player.Interactions;
using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Modules;
using SYSALIN.Game.Player;
using UnityEngine.Events;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Rarities outside the listed five map to an empty string.
    /// </summary>
    public static class RarityTypeExtension
    {
        public static string ToStringLocalized(this RarityType rarity)
        {
            switch (rarity)
            {
                case RarityType.Common:
                    return "CommonLabel".Localize();
                case RarityType.Uncommon:
                    return "UncommonLabel".Localize();
                case RarityType.Rare:
                    return "RareLabel".Localize();
                case RarityType.Mythic:
                    return "MythicLabel".Localize();
                case RarityType.Legendary:
                    return "LegendaryLabel".Localize();
                default:
                    return "";
            }
        }
    }

    public partial class PowerResourceContainer : ResourceContainer
    {
        /// <summary>
        /// Recharge tick of 0.05 s, twenty calls per second.
        /// </summary>
        public const float BATTERY_RECHARGE_INTERVAL = 0.05f;
        
        public ModifiableFloat BatteryRechargeAmount;
        public StudioEventEmitter RechargeSoundEmitter;

        public StatTagCollection _registeredIntoStatCollection;
        public RepeatEventScheduler.RepeatEventHandle _repeatEventHandle;

        public UnityEvent<PowerResourceContainer> BatteryRechargeStarted;
        public UnityEvent<PowerResourceContainer> BatteryRechargeEnded;

        /// <summary>
        /// Recharge amount starts at 100 before any mod applies.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            BatteryRechargeAmount = new ModifiableFloat(100);
        }

        public void ApplyMod(StatMod mod)
        {
            BatteryRechargeAmount.SetPrimaryModSource(mod);
        }

        public void RemoveMod(IModifierSource mod)
        {
            BatteryRechargeAmount.RemovePrimaryModSource(mod);
        }

        /// <summary>
        /// Sound plays only for the local player; a second call without StopRecharge replaces the
        /// handle and leaves the earlier schedule registered.
        /// </summary>
        public void BeginRecharge(ICarrier obj)
        {
            if (obj is LocalPlayer && RechargeSoundEmitter != null)
            {
                RechargeSoundEmitter.Play();
            }

            // A count of -1 repeats until the handle is unregistered.
            _repeatEventHandle = RepeatEventScheduler.Register(BATTERY_RECHARGE_INTERVAL, this.BatteryRecharge, -1);
            BatteryRechargeStarted.Invoke(this);
        }

        /// <summary>
        /// Safe to call without an active recharge; the handle is nulled so repeat calls do not
        /// unregister twice.
        /// </summary>
        public void StopRecharge(ICarrier obj)
        {
            if (_repeatEventHandle != null)
            {
                _repeatEventHandle.UnregisterEvent();
                _repeatEventHandle = null;
            }

            if (obj is LocalPlayer && RechargeSoundEmitter != null)
            {
                RechargeSoundEmitter.Stop();
            }

            BatteryRechargeEnded.Invoke(this);
        }

        /// <summary>
        /// One recharge tick: the battery gains its recharge amount per second for the tick's
        /// length, up to its maximum.
        /// </summary>
        public void BatteryRecharge()
        {
            SetAmount(Mathf.Min(Amount + BatteryRechargeAmount.Value * BATTERY_RECHARGE_INTERVAL, MaxAmount.Value));
        }

        public void RegisterToParentStatCollection(StatTagCollection statCollection)
        {
            _registeredIntoStatCollection = statCollection;
        }

        public void UnregisterFromParentStatCollection()
        {
            _registeredIntoStatCollection = null;
        }
    }
}
