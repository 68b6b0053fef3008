/*
 * Mission step that is completed while the local player's jetpack state matches isEquipped. Its
 * markers point at the jetpack racks in the airlocks of the local player ship. Run subscribes to
 * either the equip or the unequip event, depending on isEquipped, and each event rechecks
 * completion.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Ship;
using SYSALIN.Game.Player;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class EquipJetpack : MissionBehaviour
    {
        [BoolToggleButtons("Equipped", "Unequipped")] [SerializeField] public bool isEquipped;

        public override void Run()
        {
            base.Run();

            if (isEquipped)
            {
                Player.Player.Local.OnJetpackEquippedEvent.AddListener(OnPlayerJetpackEquipped);
            }
            else
            { 
                Player.Player.Local.OnJetpackUnequippedEvent.AddListener(OnPlayerJetpackEquipped);
            }
        }

        /// <summary>
        /// Yields every rack transform of every airlock on the local player ship, airlock by
        /// airlock.
        /// </summary>
        public static IEnumerable<Transform> GetJetpackRackPoints()
        {
            foreach (Airlock airlock in SYSALIN.Space.PlayerControlledShip.LocalPlayerShip.Airlocks)
            {
                foreach (Transform jetpackRack in airlock.JetpackRacks)
                {
                    yield return jetpackRack;
                }
            }
        }

        public void OnPlayerJetpackEquipped(Player.Player a, bool equipped)
        {
            CheckCompletionState();
        }

        public override IEnumerable<Transform> GetMarkerTargets()
        {
            //return jetpack rack points
            IEnumerator<Transform> jetpackRacks = GetJetpackRackPoints().GetEnumerator();

            while (jetpackRacks.MoveNext())
            {
                Transform jetpackRack = jetpackRacks.Current;
                yield return jetpackRack;
            }
        }

        public override void CheckCompletionState()
        {
            if(!Enabled) return;

            // Completion follows the current state, so it turns false again if the player reverses
            // the change.
            Completed = Player.Player.Local.HasAnyJetpack() == isEquipped;
        }
    }
}
