/*
 * A seated-module ping finder whose GetTarget always yields no item at a zero position.
 */
using System;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class ThrusterBoosterPingTarget : SeatedInModulePing
    {

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            localPos = Vector3.zero;
            return null;
        }
    }
}
