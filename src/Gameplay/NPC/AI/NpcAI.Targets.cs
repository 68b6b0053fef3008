using System;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The NPC's targets, in a file of their own because they need the space objects.
    /// </summary>
    public partial class NpcAI
    {
        /// <summary>
        /// The object the NPC attacks; abilities clear it once it can no longer be damaged.
        /// </summary>
        [NonSerialized]
        public OrbitObject Target;

        public OrbitObject CurrentTarget => Target;

        /// <summary>
        /// What the NPC's current state lets it turn on.
        /// </summary>
        [Serializable]
        public class TargetingStateData
        {
            /// <summary>
            /// The archetype names the NPC may take aggro against.
            /// </summary>
            public System.Collections.Generic.List<string> CompatibleArchetypes = new System.Collections.Generic.List<string>();
        }

        public TargetingStateData activeStateData = new TargetingStateData();

        public OrbitObject CurrentTargetObject => Target;

        /// <summary>
        /// The NPC's own orbit object, found on this object or above it the first time it is asked for.
        /// </summary>
        [NonSerialized]
        public OrbitObject orbitObject;

        public OrbitObject OrbitObject
        {
            get
            {
                if (orbitObject == null)
                {
                    orbitObject = GetComponentInParent<OrbitObject>();
                }
                return orbitObject;
            }
        }

        /// <summary>
        /// The controller that flies the NPC's craft, on this object or on its orbit object's.
        /// </summary>
        public NpcController<SpaceCraft> Ship
        {
            get
            {
                var controller = GetComponent<NpcController<SpaceCraft>>();
                if (controller == null && OrbitObject != null)
                {
                    controller = OrbitObject.GetComponent<NpcController<SpaceCraft>>();
                }
                return controller;
            }
        }

        /// <summary>
        /// Moves and turns the NPC.
        /// </summary>
        [SerializeReference]
        public MovementController MovementController;

        [NonSerialized]
        private int modIdsHandedOut;

        /// <summary>
        /// A fresh id for a modifier the NPC hands to a target: each read counts one more.
        /// </summary>
        public int ModCount => ++modIdsHandedOut;

        /// <summary>
        /// Offered an object that could be attacked; a listener answers whether it is a fit target.
        /// </summary>
        public event Func<OrbitObject, bool> OnTargetEngaged;

        /// <summary>
        /// Offered an object worth investigating.
        /// </summary>
        public event Action<OrbitObject> OnTargetInvestigating;
    }
}
