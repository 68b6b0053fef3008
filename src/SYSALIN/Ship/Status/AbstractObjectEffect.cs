/*
 * Fires a ship status event when an object of type T goes through one chosen lifecycle change:
 * spawned, ejected, returned, destroyed, moved cell, cloned or deceased. Setup reads the
 * serialized mode once and adds one model-bus listener for it to _listeners. It then calls the
 * base Setup. Most listeners test the reported object through DoesObjectMatch or a type check
 * against T. A match leads to Fire, which passes the event to OnFire subscribers.
 */
using UnityEngine;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship.Object;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Objects;
using SYSALIN.Game.SpaceObjects;
using Gameplay;

namespace SYSALIN.Ship.Status
{
    public abstract class AbstractObjectEffect<T> : AbstractShipStatusEvent where T : class
    {
        public enum ObjectEffectMode { Spawned, Ejected, ReturnedToShip, Destroyed, ChangedCell, Cloned, Deceased }
        /// <summary>
        /// Read only in Setup, so changing it later has no effect until Setup runs again.
        /// </summary>
        [SerializeField] public ObjectEffectMode mode = ObjectEffectMode.Spawned;

        [Header("Only used in case of deceased event")]
        [SerializeField]
        public DeathCause deathCauseType;

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            switch (mode)
            {
                case ObjectEffectMode.Spawned:
                    mb.OnObjectEnteredSpace.Listen(OnObjectEnteredSpace, _listeners);
                    break;
                case ObjectEffectMode.Ejected:
                    // The second argument of the ejection event plays no part in the match.
                    mb.ObjectEjected.Listen((o, l) =>
                    {
                        if (DoesObjectMatch(o))
                            Fire();
                    }, _listeners);
                    break;
                case ObjectEffectMode.ReturnedToShip:
                    mb.ObjectReturned.Listen((o) =>
                    {
                        if (DoesObjectMatch(o))
                            Fire();
                    }, _listeners);
                    break;
                case ObjectEffectMode.Destroyed:
                    mb.OnObjectLeftSpace.Listen(OnObjectLeftSpace, _listeners);
                    break;
                case ObjectEffectMode.ChangedCell:
                    mb.ObjectChangedMaintenanceCell.Listen((o) => 
                    { 
                        if (DoesObjectMatch(o))
                            Fire(); 
                    }, _listeners);
                    break;
                case ObjectEffectMode.Cloned:
                    // No type check against T here, so every clone notification fires.
                    mb.OnPlayerCloned.Listen((o) =>
                    {
                        Fire();
                    }, _listeners);
                    break;
                case ObjectEffectMode.Deceased:
                    mb.OnLifeformStateChanged.Listen((ILifeform lifeform, LifeState ls, DeathCause dc) =>
                    {
                        // The as-cast yields null for a lifeform that is not an
                        // IEnvironmentalObject, and null is never T, so the default match rejects
                        // it.
                        if(DoesObjectMatch(lifeform as IEnvironmentalObject))
                        {
                            if(dc == deathCauseType)
                                Fire();
                        }
                    }, _listeners);
                    break;
                default:
                    break;
            }

            base.Setup(mb, vb);
        }

        /// <summary>
        /// Subclasses override this to narrow the match beyond the type test.
        /// </summary>
        public virtual bool DoesObjectMatch(IEnvironmentalObject o)
        {
            return o is T;
        }

        public void OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause deathCause)
        {
            if (lifeform is T t)
                Fire();
        }

        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            if (environmentalObject is T t)
                Fire();
        }

        public void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            if (environmentalObject is T t)
                Fire();
        }

        public void OnPlayerCloned(Player player)
        {
            Fire();
        }
    }
}
