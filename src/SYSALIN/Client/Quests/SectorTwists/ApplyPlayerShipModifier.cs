/*
 * A sector twist that changes the player ship's stats while it is enabled. For each configured
 * StatMod it adds the value to the ship routing or ship speed modifier, with itself as the source,
 * and removes by source on disable. Entries that target any other modifier are ignored. The header
 * and description shown to players come from the twist's Title and Description.
 */
using System.Collections.Generic;
using SYSALIN.Game.Player;
using Gameplay.Utilities;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;
using Sirenix.Serialization;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    public class ApplyPlayerShipModifier : SectorTwist, IDescriptiveModifierSource
    {
        public List<StatMod> ShipModifiers = new List<StatMod>();

        /// <summary>
        /// The base enable runs first, and then the modifiers are added. OnDisable removes them
        /// before the base disable runs.
        /// </summary>
        public override void OnEnable()
        {
            base.OnEnable();
            RunModifierToPlayerShip();
        }

        public override void RunEffect()
        {
        }

        public override void OnDisable()
        {
            RemovePlayerShipModifier();
            base.OnDisable();
        }

        public void RemovePlayerShipModifier()
        {
            foreach (var shipModifier in ShipModifiers)
            {
                switch (shipModifier.targetMod)
                {
                    // A case matches only a non-null targetMod that is equal to the named
                    // modifier. Null or unlisted targets match no case and are skipped.
                    case {} when shipModifier.targetMod == ShipRoutingModifier:
                        // Removal uses this twist as the source key, not the value, so it needs
                        // the same sources that were passed to AddModifier.
                        ShipRoutingModifier.RemoveModifier(this);
                        break;
                    case {} when shipModifier.targetMod == ShipSpeedModifier:
                        ShipSpeedModifier.RemoveModifier(this);
                        break;
                }
            }
        }

        public void RunModifierToPlayerShip()
        {
            var playerShip = LocalPlayer.Ship;

            foreach (var shipModifier in ShipModifiers)
            {
                switch (shipModifier.targetMod)
                {
                    case {} when shipModifier.targetMod == ShipRoutingModifier:
                        ShipRoutingModifier.AddModifier(shipModifier.value, this);
                        break;
                    case {} when shipModifier.targetMod == ShipSpeedModifier:
                        ShipSpeedModifier.AddModifier(shipModifier.value, this);
                        break;
                }
            }
        }

        public string GetHeader() => Title;

        public string GetDescription() => Description;
    }
}
