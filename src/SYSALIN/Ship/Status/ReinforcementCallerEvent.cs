/*
 * Reports NPC reinforcement calls announced to the player's sector, optionally limited to one
 * caster faction. Setup picks the model bus, or the view bus for an individual client, and
 * connects one handler chosen by triggerCondition to NPCReinforcementCContext.NotifyPlayerSector.
 * All four handlers share one body: drop the call when the faction filter is on and the caster's
 * faction differs, otherwise check CheckTrue. Every condition uses the same channel, so
 * triggerCondition picks a handler but not which notifications arrive.
 */
using SYSALIN.Client;
using SYSALIN.Network;
using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class ReinforcementCallerEvent : AbstractShipStatusEvent
    {
        [SerializeField]    public bool useFactionFilter;
        /// <summary>
        /// Stored as an int and cast to AIUtilityUnitFaction when compared, so it must hold one of
        /// that enum's underlying values.
        /// </summary>
        [SerializeField]    public int factionFilter;

        [SerializeField]
        public TriggerCondition triggerCondition;
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                switch (triggerCondition)
                {
                    case TriggerCondition.EnabledInPlayerSector:
                        mb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallEnabledInPlayerSector);
                        break;
                    case TriggerCondition.Completed:
                        mb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallCompleted);
                        break;
                    case TriggerCondition.Cancelled:
                        mb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallInterrupted);
                        break;
                    case TriggerCondition.Started:
                        mb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallStarted);
                        break;
                }
                // The return keeps the model-bus path from also connecting on the view bus.
                return;
            }
            
            // Mirrors the model-bus switch case for case, so a new condition has to be added to
            // both.
            switch (triggerCondition)
            {
                case TriggerCondition.EnabledInPlayerSector:
                    vb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallEnabledInPlayerSector);
                    break;
                case TriggerCondition.Completed:
                    vb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallCompleted);
                    break;
                case TriggerCondition.Cancelled:
                    vb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallInterrupted);
                    break;
                case TriggerCondition.Started:
                    vb.Connect<SummonInstanceData>(NPCReinforcementCContext.NotifyPlayerSector, OnReinforcementCallStarted);
                    break;
            }
        }

        public void OnReinforcementCallEnabledInPlayerSector(SummonInstanceData summonData)
        {
            // The caster's faction is read only when useFactionFilter is set; with the filter off,
            // a call from any caster is reported.
            if (useFactionFilter && summonData.Caster.faction != (AIUtilityUnitFaction)factionFilter) return;
            
            CheckState(CheckResult.CheckTrue);
        }

        public void OnReinforcementCallCompleted(SummonInstanceData summonData)
        {
            if (useFactionFilter && summonData.Caster.faction != (AIUtilityUnitFaction)factionFilter) return;
            
            CheckState(CheckResult.CheckTrue);
        }

        public void OnReinforcementCallInterrupted(SummonInstanceData summonData)
        {
            if (useFactionFilter && summonData.Caster.faction != (AIUtilityUnitFaction)factionFilter) return;
            
            CheckState(CheckResult.CheckTrue);
        }

        public void OnReinforcementCallStarted(SummonInstanceData summonData)
        {
            if (useFactionFilter && summonData.Caster.faction != (AIUtilityUnitFaction)factionFilter) return;
            
            CheckState(CheckResult.CheckTrue);
        }
        
        /// <summary>
        /// Unity stores enum fields by their numbers, so reordering these members changes what
        /// saved assets select.
        /// </summary>
        public enum TriggerCondition
        {
            Started,
            Cancelled,
            Completed,
            EnabledInPlayerSector
        }
    }
}
