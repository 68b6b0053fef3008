/*
 * Reports one configured object entering or leaving space. Setup connects both the enter and the
 * leave channel from EnvironmentalObjectManager on the model bus, or on the view bus for an
 * individual client, so both handlers run whatever triggerAction is. Each handler first drops
 * objects objectRequired does not match, then checks CheckTrue only when triggerAction names its
 * own transition. The handlers are virtual, and TriggerAction is reused by
 * PlayerEnteringLeavingShipEvent.
 */
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Ship.Status
{
    public class ObjectSpaceTransitionEvent : AbstractShipStatusEventWithReplacement
    {
        [SerializeField] 
        public Client.Utils.CsObjectReference objectRequired;
        [SerializeField] 
        public TriggerAction triggerAction;
        

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);
            
            if (!CG_Client.IsIndividualClient)
            {
                mb.Connect<IEnvironmentalObject>(EnvironmentalObjectManager.EVENT_OBJECT_ENTERED_SPACE, OnObjectEnteredSpace);
                mb.Connect<IEnvironmentalObject>(EnvironmentalObjectManager.EVENT_OBJECT_LEFT_SPACE, OnObjectLeftSpace);
                // The return keeps the model-bus path from also connecting on the view bus.
                return;
            }
            
            vb.Connect<IEnvironmentalObject>(EnvironmentalObjectManager.EVENT_OBJECT_ENTERED_SPACE, OnObjectEnteredSpace);
            vb.Connect<IEnvironmentalObject>(EnvironmentalObjectManager.EVENT_OBJECT_LEFT_SPACE, OnObjectLeftSpace);
        }

        public virtual void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            // objectRequired is dereferenced without a null check, so it must be assigned.
            if (!objectRequired.IsInstanceOf(environmentalObject)) return;
            
            if (triggerAction is TriggerAction.EnteredSpace)
                CheckState(CheckResult.CheckTrue);
        }

        public virtual void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            if (!objectRequired.IsInstanceOf(environmentalObject)) return;
            
            if (triggerAction is TriggerAction.LeftSpace)
                CheckState(CheckResult.CheckTrue);
        }
        
        [System.Serializable]
        public enum TriggerAction
        {
            EnteredSpace,
            LeftSpace
        }
    }
}
