using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using VFX;
using ResourceAssets;
using Gameplay.Tags;


namespace Gameplay.Mutators
{

    /// <summary>
    /// Base for modifiers applied to weapons when they spawn; it adds no members of its own.
    /// </summary>
    [Serializable]
    public abstract class WeaponSpawnModifier : WeaponModifier
    {
    }



    [Serializable]
    public class OrbitObjectSpawnModifierAddTags : OrbitObjectSpawnModifier
    {
        /// <summary>
        /// Tags listed here are meant for the orbit object being spawned; the array may be null.
        /// </summary>
        public CsTag[]? TagsToAddToOrbitObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyEffect(OrbitObject? target)
        {
        }
    }

    /// <summary>
    /// Spawn modifier whose data swaps the death effects of an orbit object for the ones listed
    /// here.
    /// </summary>
    [Serializable]
    public class OrbitObjectSpawnModifierReplaceDeathPrefab : OrbitObjectSpawnModifier
    {
        /// <summary>
        /// Each entry pairs a hit effect with its positions; the array may be null.
        /// </summary>
        public HitVfxWithPositions[]? NewDeathVfxPrefabs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyEffect(OrbitObject? target)
        {

        }
    }


}
