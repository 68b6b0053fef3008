/*
 * A seated-module ping finder that looks up the module the local player is in. It returns no item
 * and a zero position whether or not a module is found.
 */
using SYSALIN.Ship.Modules;
using Gameplay.Enhancements;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class EngineTrimPingTarget : SeatedInModulePing
    {
        /// <summary>
        /// NonSerialized keeps this list out of the serialized definition data.
        /// </summary>
        [NonSerialized]
        public List<Enhancement> engineTrims;

        public void Init()
        {
        }

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            CellModule ship = GetCurrentSeatedModule();

            if (ship == null)
            {
                localPos = Vector3.zero;
                return null;
            }

            localPos = Vector3.zero;
            return null;
        }
    }
}
