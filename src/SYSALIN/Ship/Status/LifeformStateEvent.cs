/*
 * Reports lifeform state changes that match a configured LifeState and, optionally, a death cause.
 * Setup picks the model bus, or the view bus on an individual client, and connects
 * OnLifeformStateChanged to the onLifeformStateChanged channel. The class can be created as an
 * asset from the editor's create menu.
 */
using SYSALIN.Client;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    [CreateAssetMenu(
        menuName = "ScriptableObjects/ShipStatusEvents/LifeformStateEvent",
        fileName = "LifeformStateEvent",
        order = 10)]
    public class LifeformStateEvent : AbstractShipStatusEventWithReplacement
    {
        [SerializeField] 
        public LifeState triggerState;
        [SerializeField] 
        public bool matchDeathCause;
        [SerializeField] 
        public DeathCause deathCauseMatch;
        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            base.Setup(mb, vb);

            // Typing the variable as AbstractBus lets one Connect call serve either bus.
            AbstractBus networkEvent;
            
            if (!CG_Client.IsIndividualClient)
            {
                networkEvent = mb;
            }
            else
            {
                networkEvent = vb;
            }
            
            networkEvent.Connect<ILifeform, LifeState, DeathCause>("onLifeformStateChanged", OnLifeformStateChanged);
        }

        public void OnLifeformStateChanged(ILifeform lifeform, LifeState lifeState, DeathCause deathCause)
        {
            bool stateMatch = lifeState == triggerState;
            // With matchDeathCause off the cause is ignored; with it on, a matching state that
            // comes with a different cause yields false.
            bool lifeformMatchingDeath = !matchDeathCause || deathCauseMatch == deathCause;
            bool completeCheck = stateMatch && lifeformMatchingDeath;
            
            CheckState(completeCheck, CheckResult.CheckTrue);
        }

        public void dqe(string nickName)
        {
        }
    }
}
