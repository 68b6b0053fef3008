/*
 * Reports players entering or leaving the ship, reusing ObjectSpaceTransitionEvent's TriggerAction
 * to pick the direction. Setup connects both space enter and leave channels on the model bus, or
 * the view bus for an individual client. Each handler skips JetPackController objects and, when
 * triggerAction names its direction, passes the object to CheckShipEnterEvent or
 * CheckShipLeaveEvent from the base class with replacement.
 */
using SYSALIN.Client;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using Code;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    public class PlayerEnteringLeavingShipEvent : AbstractShipStatusEventWithReplacement
    {
        [SerializeField] 
        public ObjectSpaceTransitionEvent.TriggerAction triggerAction;
        /// <summary>
        /// Shown in the editor as two labelled buttons instead of a checkbox.
        /// </summary>
        [SerializeField]
        [BoolToggleButtons("Wearing Jetpack", "Not Wearing Jetpack")]
        public bool playerHasJetpack;
        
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
        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            // A JetPackController is dropped before triggerAction is consulted, so its transitions
            // never reach the ship checks.
            if (environmentalObject is JetPackController) return;
            
            if (triggerAction is ObjectSpaceTransitionEvent.TriggerAction.EnteredSpace)
                CheckShipEnterEvent(environmentalObject);
        }

        public void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            if (environmentalObject is JetPackController) return;
            
            if (triggerAction is ObjectSpaceTransitionEvent.TriggerAction.LeftSpace)
                CheckShipLeaveEvent(environmentalObject);
        }
    }
}
