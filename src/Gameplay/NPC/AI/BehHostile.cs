using System;
using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Base of the behaviours of an NPC that has turned hostile: the target it is after, and the
    /// movement values it flies with while hostile, which other behaviours restore after they
    /// change them.
    /// </summary>
    [Serializable]
    public abstract class BehHostile : BaseBehaviour
    {
        [NonSerialized]
        public OrbitObject ActiveTarget;

        public float NormalVelocity;
        public float NormalAccel;
        public float NormalTurnSpeed;
    }
}
