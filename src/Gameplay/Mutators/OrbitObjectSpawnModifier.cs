using System;
using Gameplay.Tags;
using SYSALIN.Space;

namespace Gameplay.Mutators
{
    /// <summary>
    /// A mutator's change to each orbit object as it spawns, for objects that carry all the
    /// required tags and none of the excluded ones.
    /// </summary>
    [Serializable]
    public abstract class OrbitObjectSpawnModifier
    {
        public CsTag[] RequiredTags;
        public CsTag[] ExcludedTags;

        public abstract void ApplyEffect(OrbitObject target);

        /// <summary>
        /// Applies the change to a spawned object at once.
        /// </summary>
        public void ModifyOrbitObject(OrbitObject target)
        {
            if (target == null) return;
            ApplyEffect(target);
        }
    }
}
