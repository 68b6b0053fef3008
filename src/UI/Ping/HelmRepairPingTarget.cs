/*
 * A seated-module ping finder that holds the ship's defect system and hull damage controller; Init
 * is empty, and GetTarget always returns no item at a zero position.
 */
using SYSALIN.Ship.Repair;
using Gameplay.Defects;
using System;
using UnityEngine;

namespace UI.Ping
{
    [Serializable]
    public class HelmRepairPingTarget : SeatedInModulePing
    {
        public DefectSystem shipDefectSystem;
        public HullDamageController shipHullController;

        public void Init()
        {
        }

        public override PingableItem GetTarget(out Vector3 localPos)
        {
            localPos = Vector3.zero;
            return null;
        }
    }
}
