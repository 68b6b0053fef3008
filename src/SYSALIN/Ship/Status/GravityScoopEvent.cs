/*
 * Reports gravity scoop events from the ship status. Setup throws unless shipStatus implements
 * IGravityScoopHandlers, then subscribes just the handler selected by triggerCondition: ScoopFull
 * to the scoop-full event, ItemRetrieved to the salvage-unload event. Both handlers check
 * CheckTrue without inspecting anything, so each raise of the chosen event counts.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using Code;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class GravityScoopEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public TriggerCondition triggerCondition;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            if (shipStatus is not IGravityScoopHandlers handler) 
                throw new Exception("SHHHHHHHHHHHHHHHHHHHHHH! You can't pinch the lol...");

            // A triggerCondition outside the two listed cases subscribes nothing.
            switch (triggerCondition)
            {
                case TriggerCondition.ScoopFull:
                    handler.ScoopFull += OnGravityScoopFull;
                    break;
                case TriggerCondition.ItemRetrieved:
                    handler.UnloadedSalvageItem += OnGravityScoopItemRetrieved;
                    break;
            }
        }

        public void OnGravityScoopItemRetrieved()
        {
            CheckState(CheckResult.CheckTrue);
        }

        public void OnGravityScoopFull()
        {
            CheckState(CheckResult.CheckTrue);
        }
        
        public enum TriggerCondition
        {
            ScoopFull,
            ItemRetrieved
        }
    }
}
