using System;
using SYSALIN.Client;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Network;
using UnityEngine;

namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// Fires when an orbit object of type T passes the constructor filter and is added or
    /// destroyed, depending on triggerCondition.
    /// </summary>
    public abstract class AbstractOrbitObjectEvent<T> : AbstractShipStatusEventWithReplacement where T : class, IOrbitObject
    {
        [SerializeField] public TriggerCondition triggerCondition = TriggerCondition.ObjectAdded;
        [SerializeField] public CsObjectReference objectToTriggerOn;
        [SerializeField] public CsObjectReference objectsToIgnore;

        public readonly Func<T, bool> _filter;
        public bool _hasObjectRef;

        public AbstractOrbitObjectEvent(Func<T, bool> filter)
        {
            _filter = filter;
        }

        public override void Setup(ModelEventBus mb, ViewEventBus vb)
        {
            switch (triggerCondition)
            {
                case TriggerCondition.ObjectAdded:
                    mb.OnSectorOrbitObjectAdded.Listen(OnOrbitObjectAdded, _listeners);
                    break;
                case TriggerCondition.ObjectDestroyed:
                    mb.OnOrbitObjectDestroyed.Listen(OnOrbitObjectDestroyed, _listeners);
                    break;
            }

            base.Setup(mb, vb);
        }

        public enum TriggerCondition : byte
        {
            /// <summary>
            /// triggered by <see cref="ModelEventBus.OrbitObjectAdded"/>
            /// </summary>
            ObjectAdded, 
            
            /// <summary>
            /// triggered by <see cref="ModelEventBus.SpaceObjectDestroyed"/>
            /// </summary>
            ObjectDestroyed
        }

        /// <summary>
        /// The method to invoke on the <see cref="ModelEventBus.SpaceObjectDestroyed"/>, only called when <see cref="triggerCondition"/> is set to <see cref="TriggerCondition.ObjectDestroyed"/>
        /// </summary>
        public virtual void OnOrbitObjectDestroyed(OrbitObject orbitObject, GameSessionSector sector)
        {
            if (IsObjectSetAndOfType(orbitObject))
                Fire();
        }

        /// <summary>
        /// The method to invoke on the <see cref="ModelEventBus.OrbitObjectAdded"/>, only called when <see cref="triggerCondition"/> is set to <see cref="TriggerCondition.ObjectAdded"/>
        /// </summary>
        public virtual void OnOrbitObjectAdded(GameSessionSector sector, IOrbitObject orbitObject)
        {
            if (IsObjectSetAndOfType(orbitObject))
                Fire();
        }

        public bool IsObjectSetAndOfType(IOrbitObject orbitObject)
        {
            // early out: we expect a specific type
            if (orbitObject is not T t)
                return false;

            // The filter is called on every type match, so it must not be null.
            var typeMatches = _filter(t);

            // dont care about the object to trigger on
            if (!objectToTriggerOn.HasValue())
                return typeMatches;

            // therefore, our object to trigger on must be set
            var refObject = objectToTriggerOn.GetActual<OrbitObject>();
            // With a reference configured, the reference must resolve to the event's object itself.
            return typeMatches && refObject != null && ReferenceEquals(refObject, orbitObject);
        }
    }

}
