using System;
using UnityEngine;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// The kind of carryable this object is, as sockets read it to time its clearing.
        /// </summary>
        [Serializable]
        public class CarryableArchetype
        {
            public CarryableShape SHAPE = new CarryableShape();
        }

        /// <summary>
        /// The carryable's shape: how long it takes to destroy, in frames at 60 per second.
        /// </summary>
        [Serializable]
        public class CarryableShape
        {
            public float DestructionTime;
        }

        [SerializeField]
        public CarryableArchetype associatedArchetype = new CarryableArchetype();

        public CarryableArchetype AssociatedArchetype
        {
            get => associatedArchetype;
            set => associatedArchetype = value;
        }
    }
}
