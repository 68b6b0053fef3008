/*
 * Base class for an effect applied to a composite weapon module; both tag filters are
 * non-serialized, so they are never saved and start null.
 */
using System;
using Gameplay.CompositeWeapons;
using Gameplay.Tags;

namespace Gameplay.Mutators
{
    [Serializable]
    public abstract class WeaponModifier
    {
        [NonSerialized]
        public CsTag[] RequiredLocalTags;
        [NonSerialized]
        public CsTag[] ExcludedLocalTags;
        public abstract void ApplyEffect(CompositeWeaponModule target);
    }
}
