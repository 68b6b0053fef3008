/*
 * Reports ability activity of one NPC AI resolved from abilityCaster. Setup throws
 * ArgumentException when that reference is missing or does not resolve to an NpcAI, subscribes the
 * AI's AIActionReceived event, and subscribes the unit's ability-interrupted notice through the
 * model or view bus so that an interruption calls the handler with null. The handler decides a
 * match by ability index or by reference, then applies the rule chosen by mode.
 */
using System;
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Network;
using SYSALIN.Space;
using Gameplay.NPC.AI;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class NpcAbilityEvent : AbstractShipStatusEvent
    {
        [SerializeField]
        public Client.Utils.CsObjectReference abilityCaster;
        [SerializeField]
        [SerializeReference]
        public BaseToggleableAbility npcAbility;
        [SerializeField]
        public NpcAbilityEventType mode;
        [SerializeField]
        public bool usesIndex;
        /// <summary>
        /// Read only when usesIndex is set, and compared with the ability's Index.
        /// </summary>
        public int abilityIndex;
        
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            // The null-conditional sends a missing abilityCaster to the throw as well.
            if (abilityCaster?.GetObject<NpcAI>() is not NpcAI aiCaster) 
                throw new ArgumentException("NOT SOS UCE");

            if (!CG_Client.IsIndividualClient)
            {
                aiCaster.AIActionReceived += OnNpcAbilityEventFired;
                aiCaster.UnitLiving.Subscribe("ability-interrupted", mb.ZeroPassThroughEvent(() => OnNpcAbilityEventFired(null)));
            }
            else
            {
                aiCaster.AIActionReceived += OnNpcAbilityEventFired;
                aiCaster.UnitLiving.Subscribe("ability-interrupted", vb.ZeroPassThroughEvent(() => OnNpcAbilityEventFired(null)));
            }
        }

        public void OnNpcAbilityEventFired(BaseToggleableAbility ability)
        {
            // With usesIndex, a null ability never matches; without it, a null npcAbility equals
            // the null interruption call, so e.g. in CastStart an interruption then passes true.
            bool check = usesIndex ? ability is not null && abilityIndex == ability.Index : npcAbility == ability;
            
            switch (mode)
            {
                case NpcAbilityEventType.CastStart:
                    CheckState(check);
                    break;
                case NpcAbilityEventType.AbilityStarted:
                    CheckState(check, CheckResult.CheckTrue, true);
                    break;
                case NpcAbilityEventType.ChannelStart:
                    // Channel start fires on a matching non-null ability, while channel end fires
                    // on the null call that marks an interruption.
                    CheckState(ability is not null && check, CheckResult.CheckTrue);
                    break;
                case NpcAbilityEventType.ChannelEnd:
                    // ChannelEnd ignores check, so any interruption from this caster passes
                    // whichever ability was running.
                    CheckState(ability is null, CheckResult.CheckTrue);
                    break;
            }
        }
        
        public enum NpcAbilityEventType
        {
            CastStart,
            AbilityStarted,
            ChannelStart,
            ChannelEnd
        }
    }
}
