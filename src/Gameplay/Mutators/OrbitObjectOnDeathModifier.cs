using System;
using Gameplay.Tags;
using SYSALIN.Space;

namespace Gameplay.Mutators
{
    /// <summary>
    /// A mutator's effect that runs when an orbit object dies, for objects that carry all the
    /// required tags and none of the excluded ones.
    /// </summary>
    [Serializable]
    public abstract class OrbitObjectOnDeathModifier
    {
        public CsTag[] RequiredTags;
        public CsTag[] ExcludedTags;

        public abstract void ApplyEffect(OrbitObject target);

        /// <summary>
        /// Arms the effect on a spawned object: it runs once, when the object is destroyed.
        /// </summary>
        public void ModifyOrbitObject(OrbitObject target)
        {
            if (target == null) return;
            Action<OrbitObject> onDestroyed = null;
            onDestroyed = destroyed =>
            {
                destroyed.OnDestroyed -= onDestroyed;
                ApplyEffect(destroyed);
            };
            target.OnDestroyed += onDestroyed;
        }
    }
}
